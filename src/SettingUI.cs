/*
 * Settings panel that, on each enable, routes its six buttons to one click handler and sets their
 * sprites from the shared Common flags. Each click sets or flips one Common flag, updates that
 * button's sprite, and persists the flag through GameStatus as its bool string. ChangeStatus
 * redraws the two control-mode buttons from Common.isJoystick and uses the finger object that Init
 * looks up.
 */
using UnityEngine;

public class SettingUI : MonoBehaviour {

    public GameObject leftBtn,rightBtn,soundBtn,vibrateBtn,visualAngleBtn,closeBtn;
    private GameObject finger;
    private int controlModel;   ///0.左右模式 1.重力模式(默认)

	void Start () {
	
	}
	
	void Update () {
	   
	}

    void OnEnable(){
        Init();
    }

    private void Init(){
        UIEventListener.Get(leftBtn).onClick = BtnClick;
        UIEventListener.Get(rightBtn).onClick = BtnClick;
        UIEventListener.Get(soundBtn).onClick = BtnClick;
        UIEventListener.Get(vibrateBtn).onClick = BtnClick;
        UIEventListener.Get(visualAngleBtn).onClick = BtnClick;
        UIEventListener.Get(closeBtn).onClick = BtnClick;

        // The Finger child of leftBtn must be found before ChangeStatus runs at the end of Init,
        // since ChangeStatus shows or hides it.
        finger = leftBtn.transform.FindChild("Finger").gameObject;

        // On enable the stored flags only choose sprites; none of the flags is changed here.
        if(Common.isSound){ //开
            soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_open";
        }else{  //关
            soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_close";
        }

        if(Common.isVibrat){ //开
            vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_on";
        }else{  //关
            vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_off";
        }

        if(Common.gameVisualAngle){
            visualAngleBtn.GetComponent<UIButton>().normalSprite = "sitting_btn_video_on";
        }else{
            visualAngleBtn.GetComponent<UIButton>().normalSprite = "sitting_btn_video_normal";
        }
        ChangeStatus();
    }

    private void BtnClick(GameObject obj){
        switch(obj.name){
            case "LeftAndRight":    ///左右模式
                // Each mode button sets its own mode. The flag is stored as "True" or "False" from
                // bool.ToString.
                Common.isJoystick = true;
                GameStatus.SetJoystickStatus(Common.isJoystick.ToString());
                ChangeStatus();
                break;

            case "Grv": ///重力模式
                Common.isJoystick = false;
                GameStatus.SetJoystickStatus(Common.isJoystick.ToString());
                ChangeStatus();
                break;

            case "Sound":   ///声音
                // Turning sound on plays the home-page music track; turning it off stops the
                // background music.
                Common.isSound = !Common.isSound;
                if(Common.isSound){
                    soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_open";
                    Camera.main.transform.FindChild("BGM").GetComponent<BGM>().PlayBGM(BGM.BGMType.HomePage);
                }else{
                    soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_close";
                    Camera.main.transform.FindChild("BGM").GetComponent<BGM>().StopBGM();
                }
                GameStatus.SetSoundStatus(Common.isSound.ToString());
                break;

            case "Vibrate": ///震动
                Common.isVibrat = !Common.isVibrat;
                if(Common.isVibrat){
                    vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_on";
                }else{
                    vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_off";
                }
                GameStatus.SetVibrateStatus(Common.isVibrat.ToString());
                break;

            case "VisualAngle":   ///视角开关
                Common.gameVisualAngle = !Common.gameVisualAngle;
                if(Common.gameVisualAngle){
                    visualAngleBtn.GetComponent<UIButton>().normalSprite = "sitting_btn_video_on";
                }else{
                    visualAngleBtn.GetComponent<UIButton>().normalSprite = "sitting_btn_video_normal";
                }
                GameStatus.SetVisualAngleStatus(Common.gameVisualAngle.ToString());
                break;

            // Closing only hides the panel and clears Common.isSetting, because each click has
            // already saved its setting.
            case "Close":   ///关闭
                this.gameObject.SetActive(false);
                Common.isSetting = false;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The selected mode's button is white and the other is gray. rightBtn's rotation tween runs
    /// only in gravity mode, and the finger hint shows only in joystick mode.
    /// </summary>
    private void ChangeStatus(){
        if(Common.isJoystick){      ///更改模式
            leftBtn.GetComponent<UIButton>().defaultColor = Color.white;
            rightBtn.GetComponent<UIButton>().defaultColor = Color.gray;
            rightBtn.GetComponent<TweenRotation>().enabled = false;
            finger.SetActive(true);
        }else{
            leftBtn.GetComponent<UIButton>().defaultColor = Color.gray;
            rightBtn.GetComponent<UIButton>().defaultColor = Color.white;
            rightBtn.GetComponent<TweenRotation>().enabled = true;
            finger.SetActive(false);
        }
    }
}
