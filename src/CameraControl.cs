/*
 * Keeps the camera behind the bike. Init sets view values from Common.gameVisualAngle, and Update
 * animates height, distance and tilt by cameraStatus. LateUpdate then sets z to
 * MotoControl.currentPostion.z minus cameraMotoDistance. IntoHole, OutHole and MotoCarsh switch
 * cameraStatus and stamp changeStartTime, the start of each timed transition.
 */
using System;
using Solmezo;
using UnityEngine;

public class CameraControl : MonoBehaviour {
	
	//摄像机和摩托的水平距离
	private float cameraMotoDistance;
	//摄像头高度
	private float cameraHeight;
	
	//过洞的摄像头高度
	private float cameraHeightIntoHole;
	
	private float changeStartTime;
	
	private int cameraStatus = (int)CameraStatus.COMMON;
	
	private Vector3 crashPostion;
	
	private Quaternion outHoleRotation = new Quaternion(-0.4f,0,0,-0.9f);  //第二视角时候，正常陀螺仪模式下的旋转数值
	private Quaternion inHoleRotation = new Quaternion(-0.3f,0,0,-1);      //过洞屏幕向下翻时候的，摄像机旋转角度

	// Use this for initialization
	void Start () {
		Init();
	}
	
	// Update is called once per frame
	void Update () {	
		
		// Progress of the current transition: 0.4 s after the change, i is 0.5. Mathf.Lerp and
		// Quaternion.Lerp clamp it to 1, so after 0.8 s the end values are simply held.
		float i  = (Time.time - changeStartTime) / 0.8f;  //使屏幕上下翻转0.8秒完成
		
		switch(cameraStatus)
		{
			//正常情况下，保持摄像头高度
			case (int)CameraStatus.COMMON:				
				transform.position = new Vector3(transform.position.x, cameraHeight, transform.position.z);

				break;
			
			//过洞屏幕向下翻转
			case (int)CameraStatus.HOLE_IN:
				cameraMotoDistance = Mathf.Lerp(3,3.5f,i);
				// Height uses i*0.8, so it reaches cameraHeightIntoHole only after 1 s, later than
				// distance and tilt, which finish at 0.8 s.
				transform.position = new Vector3(transform.position.x, Mathf.Lerp(cameraHeight, cameraHeightIntoHole, i*0.8f), transform.position.z);
				transform.rotation = Quaternion.Lerp(outHoleRotation, inHoleRotation, i);
			
				break;
			
			//过洞屏幕向上翻转
			case (int)CameraStatus.HOLE_OUT:
				cameraMotoDistance = Mathf.Lerp(3.5f,3,i);
				transform.position = new Vector3(transform.position.x, Mathf.Lerp(cameraHeightIntoHole, cameraHeight, i), transform.position.z);
				transform.rotation = Quaternion.Lerp(inHoleRotation, outHoleRotation, i);
			
				break;
			
			//碰撞到障碍物产生的效果
			case (int)CameraStatus.CRASH:
				
				// After one second the shake ends and the camera stays at its last shaken
				// position, since LateUpdate skips it while Common.isCrash is set.
				if(Time.time - changeStartTime > 1)  return;
				transform.position = crashPostion;  
				
				//根据时间动态产生随机数
				Vector3 location = new Vector3(UnityEngine.Random.Range(0f,1) * 0.8f - (Time.time - changeStartTime),
					UnityEngine.Random.Range(0f,1) * 0.8f - (Time.time - changeStartTime),UnityEngine.Random.Range(0f,1) * 0.8f - (Time.time - changeStartTime));
				// Each axis gets a random 0 to 0.8 minus the elapsed time, so the jitter drifts
				// downward: at 0.5 s it lies between -0.5 and 0.3.
				transform.position += location;  
				break;
			
			default :break;
		}
	}
	
	//摩托移动过后摄像头执行
	void LateUpdate(){
		
		//碰撞情况下不执行
		if(!Common.isCrash)   //碰撞情况下，keep
		if(Common.gameVisualAngle)
            transform.position = new Vector3(transform.position.x, transform.position.y, MotoControl.currentPostion.z - cameraMotoDistance);
		 else
            transform.position = new Vector3(MotoControl.currentPostion.x, transform.position.y, MotoControl.currentPostion.z - cameraMotoDistance);
	}
	
	//初始化，根据视角选择相应的镜头数据
	void Init(){
		if(Common.gameVisualAngle){
			cameraStatus = (int)CameraStatus.COMMON;
			cameraMotoDistance = 3;
			camera.fieldOfView = 77;
			camera.farClipPlane = 200;
			cameraHeight = 7;
			cameraHeightIntoHole = 2.5f;
		}else{
			cameraStatus = (int)CameraStatus.COMMON;
			cameraHeight = 1.6f;
			cameraMotoDistance = 3.5f;
			camera.fieldOfView =77;
			camera.farClipPlane = 500;
			// In this view the pitch is fixed at 10 degrees down and the camera starts at z -14.
			// LateUpdate then also follows the bike's x.
			transform.rotation = Quaternion.Euler(new Vector3(10,0,0));
			transform.position = new Vector3(0, cameraHeight, -14);
		}

    }
	
	//过洞--------------
	void IntoHole(){
		if(!Common.isCrash && Common.gameVisualAngle){
			cameraStatus = (int)CameraStatus.HOLE_IN;
			changeStartTime = Time.time;
		}
	}

	void OutHole(){
        if (!Common.isCrash && Common.gameVisualAngle)
        {
			cameraStatus = (int)CameraStatus.HOLE_OUT;
			changeStartTime = Time.time;
		}
	}
	//----------------撞击--------------

	void MotoCarsh(){
		
		cameraStatus = (int)CameraStatus.CRASH;
		changeStartTime = Time.time;
		// The pre-crash position is kept so each frame's jitter starts from the same point instead
		// of accumulating.
		crashPostion = transform.position;
	}
}
