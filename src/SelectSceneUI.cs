/*
 * Drives the level-select panel: on each enable it loads the player record and the saved current
 * scene, fills in name, coins, level and experience, and routes every button to BtnClick. The
 * arrows move tempScene between 0 and 4, and CheckStatus redraws the picture, arrows, lock overlay
 * and start button for that scene. Unlock flags live in player.unlockScene, which GetSceneStatus
 * reads and UnlockScene writes and saves under the "Player" key.
 */
using UnityEngine;

public class SelectSceneUI: MonoBehaviour {

    public UIInput name;
    public UILabel coins,lv,unlockLv, sceneName;
    public UIProgressBar pb;
    public UISprite scene;
    public GameObject leftBtn,rightBtn,startBtn,backBtn,updateName,lockObj,homepagePlane;
    private PlayerModel player;
    /// <summary>
    /// Index of the browsed scene, 0 to 4; scene data and sprites use this index plus one.
    /// </summary>
    private int tempScene;

    void Start(){

    }

    void Update(){

    }
    
    /// <summary>
    /// Bound to the name input in init; saves the whole player record, not only the name.
    /// </summary>
    public void OnSubmit(){
        player.name = name.value;
        GameData.Save<PlayerModel>("Player", player);
    }

    void OnEnable(){
        init();
    }

    /// <summary>
    /// Runs on every enable, so the panel reopens at the saved current scene rather than where
    /// browsing last stopped.
    /// </summary>
    private void init(){
        Common.gameRoad = GameStatus.GetCurrentScene();        //当前可操作的关卡数
        tempScene = Common.gameRoad;

        Camera.main.transform.FindChild("BGM").GetComponent<BGM>().PlayBGM(BGM.BGMType.Scene);
        //按钮注册监听
        UIEventListener.Get(leftBtn).onClick = BtnClick;
        UIEventListener.Get(rightBtn).onClick = BtnClick;
        UIEventListener.Get(startBtn).onClick = BtnClick;
        UIEventListener.Get(backBtn).onClick = BtnClick;
        UIEventListener.Get(updateName).onClick = BtnClick;

        // Binds OnSubmit by its name as a string, so renaming that method breaks the link without
        // a compile error.
        EventDelegate ed = new EventDelegate(this,"OnSubmit");
        name.onSubmit.Add(ed);

        //获取当前玩家的信息
        player = DataManger.GetInstance().GetPlayerInfo();
        // player must be set before CheckStatus runs, because the unlock checks read
        // player.unlockScene.
        name.value = player.name;   //昵称
        coins.text = player.totalCoins + "";//筹码
        // The cast keeps the division in floating point: 150 exp against a 300 requirement gives
        // 0.5 rather than integer 0.
        pb.value = (float)player.playerTotalExp /DataSupport.lvUpExp(player.playerLevel);   //经验
        lv.text = "lv."+player.playerLevel; //等级

        CheckStatus(); //更新场景状态
    }

    void BtnClick(GameObject obj){
        // Cases match the clicked object's name, so the buttons must be named exactly Left, Right,
        // Start, Back and UpUserName.
        switch (obj.name) {
            case "Left":    //上一张
                if(tempScene != 0){
                    tempScene--;
                    ChangeDisplay(tempScene);
                    CheckStatus();
                }
                break;

            case "Right":   //下一张
                if(tempScene != 4){
                    tempScene++;
                    ChangeDisplay(tempScene);
                    CheckStatus();
                }
                break;

            case "Start":   //开始
                if(GetSceneStatus(tempScene)){  //该场景已解锁
                    Common.gameRoad = tempScene;
                    GameStatus.SetCurrentScene(tempScene);  //更新游戏状态
                    Application.LoadLevel("GamePlay");  //进入游戏
                    // Calls a method on the current Android activity through the Unity player
                    // class, so this path needs an Android build.
                    AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                    AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");                  
					jo.Call("showAdmob");
                }else{

                }
                break;

            case "Back":    //返回
                this.gameObject.SetActive(false);
                homepagePlane.SetActive(true);
                // A locked scene is not stored, so leaving from a locked page keeps the previous
                // current scene.
                if(GetSceneStatus(tempScene)){  //该场景已解锁
                    Common.gameRoad = tempScene;
                    GameStatus.SetCurrentScene(tempScene);  //更新游戏状态
                }
                AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject jo2 = jc2.GetStatic<AndroidJavaObject>("currentActivity");                  
				jo2.Call("showAdmob");
                break;

            case "UpUserName":   //修改昵称
                player.name = name.value;
                GameData.Save<PlayerModel>("Player", player);
                break;
            default:
                break;
        }
    }

    private void ChangeDisplay(int index){ //更换图片
        scene.spriteName = "kuang_"+index;
    }

    private void  CheckStatus(){    //检测状态
        // The shown sprite comes from tempScene + 1, so index 0 shows kuang_1.
        ChangeDisplay(tempScene+1);
        if(tempScene == 0){ //没有左箭头
            leftBtn.SetActive(false);
            rightBtn.SetActive(true);
        }else if(tempScene>0 && tempScene<4){
            leftBtn.SetActive(true);
            rightBtn.SetActive(true);
        }else{  //没有右箭头
            leftBtn.SetActive(true);
            rightBtn.SetActive(false);
        }

        SceneModel tempSce = DataManger.GetInstance().GetSceneAttribute(tempScene+1);
        // Unlocking happens here, while browsing, not on Start: at level 6, viewing a scene that
        // needs level 5 unlocks and saves it, and the check below then shows it as open.
        if(player.playerLevel >= tempSce.unlockLv){ //当前玩家等级达到场景要要求等级
            if(!GetSceneStatus(tempScene)){ //该场景未解锁
                UnlockScene(tempScene);
            }
        }

        if(GetSceneStatus(tempScene)){  //该场景已解锁
            if(lockObj.activeInHierarchy){
                lockObj.SetActive(false);
            }
            startBtn.GetComponent<UIButton>().isEnabled = true;
            unlockLv.gameObject.SetActive(false);
        }else{
            if(!lockObj.activeInHierarchy){
                lockObj.SetActive(true);
            }
            startBtn.GetComponent<UIButton>().isEnabled = false;
            unlockLv.gameObject.SetActive(true);
            unlockLv.text = "Lv."+tempSce.unlockLv+" Unlock";
        }
        sceneName.text = tempSce.name;
    }

    /// <summary>
    /// Each scene's flag is the character at index*2 of unlockScene, so index 2 reads character 4.
    /// '0' means locked and any other character means unlocked; the characters between flags are
    /// never read.
    /// </summary>
    private bool GetSceneStatus(int index){ //判断该场景是否已经解锁
        char[] indexFlag = player.unlockScene.ToCharArray();
        if(indexFlag[index*2]=='0'){
            return false;
        }else{
            return true;
        }
    }

    /// <summary>
    /// Sends an event named UnlockScene plus the 1-based scene number to the Android activity, sets
    /// the flag to '1', and saves the player at once.
    /// </summary>
    private void UnlockScene(int index){    //解锁场景
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");                  
		jo.Call("UnlockEvent","UnlockScene"+(index+1));
        char[] indexFlag = player.unlockScene.ToCharArray();
        indexFlag[index*2] = '1';
        player.unlockScene = new string(indexFlag);
        GameData.Save<PlayerModel>("Player", player);

    }
}
