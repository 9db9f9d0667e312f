/*
 * Drives the home menu. Awake loads the player data, wires every menu button to BtnClick and
 * copies the saved settings into Common. It also asks the Android activity to show a banner ad,
 * show an interstitial when one is due, and report the device language, which picks the speed
 * unit. Update replays a sound every 4 seconds, refreshes the recommendation icon, and opens the
 * quit dialog on the back key. Common.isSetting works as a modal flag: opening a panel sets it,
 * BtnClick ignores every click while it is set, and HelpClick acts only while it is set.
 */
using UnityEngine;
public class HomePageUI : MonoBehaviour
{
    public GameObject play;
    public GameObject selectScene;
    public GameObject selectMoto;
    public GameObject moreGame;
    public GameObject help;
    public GameObject rank;
    public GameObject setting;
    public GameObject rateUs;
    public GameObject recommandBtn;
    public UITexture icon;

    public GameObject selectScenePlane;
    public GameObject selectMotoPlane;
    public GameObject settingPlane;
    public GameObject rankPlane;
    public GameObject helpPlane;
    public GameObject quitPlane;

    /// <summary>
    /// Countdowns in seconds. The icon first updates after 5 seconds and then every 40.
    /// </summary>
    float startTime = 4f;
    float changeIconTime = 5f;

    /// <summary>
    /// Handle to the current Android activity, set in Init and used for the ad calls and the
    /// language query.
    /// </summary>
    AndroidJavaClass jc;
    AndroidJavaObject jo;

    void Awake()
    {
        Init();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The back key opens the quit dialog; F12 stands in for it off Android.
        if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12))
        {
            quitPlane.SetActive(true);
            Common.isSetting = true;
        }
        // The timer resets to 4 after each firing, so the effect repeats every 4 seconds while
        // this panel is active.
        startTime -= Time.deltaTime;
        if (startTime <= 0)
        {
            GameObject.FindGameObjectWithTag("EffectSound").GetComponent<EffectSound>().BGMEffect();
            startTime = 4f;
        }

        changeIconTime -= Time.deltaTime;
        if (changeIconTime <= 0)
        {
            // The timer restarts whether or not an icon is present, so an icon assigned later can
            // wait up to 40 seconds before it appears.
            if (Common.icon != null)
            {
                icon.mainTexture = Common.icon;
            }
            changeIconTime = 40f;
        }

    }
    void OnEnable()
    {
        // This runs on every enable, not only the first, so the home music restarts whenever the
        // panel is shown again.
        Camera.main.transform.FindChild("BGM").GetComponent<BGM>().PlayBGM(BGM.BGMType.HomePage);
    }
    void Init()
    {
        // A value of -1 uses the platform default frame rate, and NeverSleep keeps the screen from
        // dimming.
        Application.targetFrameRate = -1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Called to load the player model; the return value is not kept.
        DataManger.GetInstance().GetPlayerInfo();

        UIEventListener.Get(play).onClick = BtnClick;
        UIEventListener.Get(selectScene).onClick = BtnClick;
        UIEventListener.Get(selectMoto).onClick = BtnClick;
        UIEventListener.Get(moreGame).onClick = BtnClick;
        UIEventListener.Get(help).onClick = BtnClick;
        UIEventListener.Get(rank).onClick = BtnClick;
        UIEventListener.Get(setting).onClick = BtnClick;
        UIEventListener.Get(rateUs).onClick = BtnClick;
        UIEventListener.Get(recommandBtn).onClick = BtnClick;
        // The help plane is itself clickable and closes through HelpClick.
        UIEventListener.Get(helpPlane).onClick = HelpClick;

        // Restores the saved choices into the shared Common fields that other scripts read.
        Common.currentMoto = GameStatus.GetCurrentMoto();
        Common.gameRoad = GameStatus.GetCurrentScene();
        Common.isSound = GameStatus.GetSoundStatus();
        Common.isVibrat = GameStatus.GetVibrateStatus();
        Common.isJoystick = GameStatus.GetJoystickStatus();
        Common.gameVisualAngle = GameStatus.GetVisualAngleStatus();

        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showAdmob");
        // Menu and Replay on the game-over screen each add one to showADTimes; at 5 the
        // interstitial runs and the count restarts at 1.
        if (Common.showADTimes >= 5)
        {
            Common.showADTimes = 1;
            jo.Call("ShowInterstitialAd");
        }
        // Only the code "zh" turns mph off; any other code, and a null or empty result, keeps mph
        // on.
        string language = jo.Call<string>("GetLanguage");
        if (language != null && language.Length > 0)
        {
            if (language == "zh")
            {
                Common.isMph = false;
            }
            else
            {
                Common.isMph = true;
            }
        }
        else
        {
            Common.isMph = true;
        }
    }
    void HelpClick(GameObject obj)
    {
        // Clicks on the help plane count only while a panel is marked open.
        if (Common.isSetting)
        {
            switch (obj.name)
            {
                case "HelpPlane":
                    helpPlane.SetActive(false);
                    Common.isSetting = false;
                    break;

            }
        }
    }
    void BtnClick(GameObject obj)
    {
        if (!Common.isSetting)
        {
            // Cases match GameObject names, so a button whose scene name differs gets no response.
            switch (obj.name)
            {
                case "Play":
                    Application.LoadLevel("GamePlay");
                    break;
                case "SelectRoad":
                    // No scene is loaded here: this panel is hidden, the selection panel takes its
                    // place, and the banner ad is hidden as well.
                    this.gameObject.SetActive(false);
                    selectScenePlane.SetActive(true);
                    jo.Call("hideAdmob");
                    break;
                case "SelectMoto":
                    this.gameObject.SetActive(false);
                    selectMotoPlane.SetActive(true);
                    jo.Call("hideAdmob");
                    break;

                case "MoroGame":
                    Application.OpenURL("http://www.games.example/moregames/");
                    break;
                case "Help":
                    helpPlane.SetActive(true);
                    Common.isSetting = true;
                    break;
                case "Rank":
                    // The rank panel opens only when some network is reachable; otherwise the
                    // object tagged Warning shows a message.
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        rankPlane.SetActive(true);
                        Common.isSetting = true;
                    }
                    else
                    {
                        GameObject.FindGameObjectWithTag("Warning").GetComponent<Wanring>().WarningMessage("No network");
                    }
                    break;
                case "Setting":
                    settingPlane.SetActive(true);
                    Common.isSetting = true;
                    break;
                case "RateUs":
                    Application.OpenURL("market://details?id=com.example.racinggame");
                    break;
                case "RecommandSmallBtn":
                    // The recommendation link opens only once the icon has been set, so the button
                    // works only when the icon refresh has something to show.
                    if (Common.icon != null)
                    {
                        Application.OpenURL(Common.recommandUrl);
                    }
                    break;


            }
        }
    }

    void BtnAnim()
    {
    }
}
