/*
 * Builds the objects of both scenes, names them, tags them and assigns them to the public fields
 * of the game's scripts; those scripts then reach their parts through these fields and through
 * tags such as "Player", "car" and "PlayUI". Register gives PlayerLoop one builder for each scene
 * name. The builders rely on small helpers: Make sets the tag, then the parent, then the active
 * state, and the others add a component or a child to what Make returns. Overlays and templates
 * are created inactive, so only the main plane of each scene shows at first.
 */
using UnityEngine;

/// <summary>
/// The engine's part of the two scenes, "HomePage" and "GamePlay": their objects with the names,
/// tags, components and wiring that the scripts look up. Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names must match the name that Example passes to PlayerLoop.Load.
    /// </summary>
    public static void Register()
    {
        PlayerLoop.Register("HomePage", HomePage);
        PlayerLoop.Register("GamePlay", GamePlay);
    }

    /// <summary>
    /// SetActive runs after parenting. Passing false hides the object and everything under it from
    /// activeInHierarchy, which is how overlays start closed.
    /// </summary>
    static GameObject Make(string name, GameObject parent, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null) go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The component is returned, and its holder stays reachable through .gameObject.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// The active flag is passed through so the tip labels can start hidden.
    /// </summary>
    static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
    {
        UILabel label = Add<UILabel>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The optional text child is always named "Label", so Show lists it as "Try/Label" and so on.
    /// </summary>
    static GameObject Button(string name, GameObject parent, string label = null)
    {
        GameObject button = Add<UIButton>(name, parent).gameObject;
        if (label != null) Label("Label", button, label);
        return button;
    }

    /// <summary>
    /// The AudioSource is added before T, because EffectSound plays through the object's audio.
    /// </summary>
    static T Sound<T>(string name, GameObject parent, string tag = "Untagged") where T : Component, new()
    {
        GameObject go = Make(name, parent, true, tag);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// This is built in both scenes with the EffectSound tag and no parent.
    /// </summary>
    static EffectSound Effects()
    {
        EffectSound effects = Sound<EffectSound>("EffectSound", null, "EffectSound");
        effects.bgmEffect = new AudioClip("effect");
        effects.addCoins = new AudioClip("coins");
        return effects;
    }

    /// <summary>
    /// The MainCamera tag lets MotoControl reach this camera through Camera.main.
    /// </summary>
    static GameObject MainCamera(Vector3 position, Vector3 angles)
    {
        GameObject camera = Make("Main Camera", null, true, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.position = position;
        camera.transform.localEulerAngles = angles;
        return camera;
    }

    static void HomePage()
    {
        GameObject camera = MainCamera(Vector3.zero, Vector3.zero);
        BGM bgm = Sound<BGM>("BGM", camera);
        bgm.homePage = new AudioClip("home");
        bgm.selectMoto = new AudioClip("selectMoto");
        bgm.selectRoad = new AudioClip("selectRoad");
        Effects();
        // The warning label sits on the same object as the Wanring script.
        Wanring warning = Sound<Wanring>("Warning", null, "Warning");
        warning.warnimgInfo = warning.gameObject.AddComponent<UILabel>();

        GameObject home = Make("HomePagePlane", null);
        HomePageUI homeUI = home.AddComponent<HomePageUI>();
        homeUI.play = Button("Play", home);
        homeUI.selectScene = Button("SelectRoad", home);
        homeUI.selectMoto = Button("SelectMoto", home);
        homeUI.moreGame = Button("MoroGame", home);
        homeUI.help = Button("Help", home);
        homeUI.rank = Button("Rank", home);
        homeUI.setting = Button("Setting", home);
        homeUI.rateUs = Button("RateUs", home);
        homeUI.recommandBtn = Button("RecommandSmallBtn", home);
        // The Icon texture is a child of the small recommend button.
        homeUI.icon = Add<UITexture>("Icon", homeUI.recommandBtn);
        homeUI.helpPlane = Make("HelpPlane", null, false);
        Label("HelpText", homeUI.helpPlane, "Tilt the phone or touch left and right to pass the cars. Tap to close.");

        SettingUI setting = Make("SettingPlane", null, false).AddComponent<SettingUI>();
        homeUI.settingPlane = setting.gameObject;
        setting.leftBtn = Button("LeftAndRight", setting.gameObject);
        Add<UISprite>("Finger", setting.leftBtn).spriteName = "finger";
        setting.rightBtn = Button("Grv", setting.gameObject);
        // The tween's target is 30 degrees around z on the Grv button.
        TweenRotation tilt = setting.rightBtn.AddComponent<TweenRotation>();
        tilt.to = new Vector3(0, 0, 30);
        setting.soundBtn = Button("Sound", setting.gameObject);
        setting.vibrateBtn = Button("Vibrate", setting.gameObject);
        setting.visualAngleBtn = Button("VisualAngle", setting.gameObject);
        setting.closeBtn = Button("Close", setting.gameObject);

        RankUI rank = Make("RankPlane", null, false).AddComponent<RankUI>();
        homeUI.rankPlane = rank.gameObject;
        rank.loading = Label("Loading", rank.gameObject, "Loading...").gameObject;
        rank.rankItem = Make("RankItem", rank.gameObject);
        // The array and the loop both use 10, so there is one row object for each of the 10
        // leaderboard entries. Each row holds Rank, Name and Score labels.
        rank.rankUI = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            rank.rankUI[i] = Make("Row" + (i + 1), rank.rankItem);
            Label("Rank", rank.rankUI[i]);
            Label("Name", rank.rankUI[i]);
            Label("Score", rank.rankUI[i]);
        }
        rank.closeBtn = Button("Close", rank.gameObject);

        QuitUI quit = Make("QuitPlane", null, false).AddComponent<QuitUI>();
        homeUI.quitPlane = quit.gameObject;
        Label("Question", quit.gameObject, "Exit the game?");
        quit.recommandBtn = Button("RecommandBiglBtn", quit.gameObject);
        // The big recommend texture sits directly on the button, not on a child.
        quit.recommandBig = quit.recommandBtn.AddComponent<UITexture>();
        quit.tryBtn = Button("Try", quit.gameObject, "Try");
        quit.cancelBtn = Button("Cancel", quit.gameObject, "Cancel");
        quit.exitBtn = Button("Exit", quit.gameObject, "Exit");

        SelectMotoUI moto = Make("SelectMotoPlane", null, false).AddComponent<SelectMotoUI>();
        homeUI.selectMotoPlane = moto.gameObject;
        // homepagePlane links the selection plane back to the home plane.
        moto.homepagePlane = home;
        GameObject m = moto.gameObject;
        moto.name = Add<UIInput>("NameInput", m);
        moto.updateName = Button("UpUserName", m);
        moto.coins = Label("Coins", m);
        moto.lv = Label("Lv", m);
        moto.pb = Add<UIProgressBar>("ExpBar", m);
        moto.scoreBonus = Label("ScoreBonus", m);
        moto.coinsBouns = Label("CoinsBonus", m);
        moto.leftBtn = Button("Left", m);
        moto.rightBtn = Button("Right", m);
        moto.startBtn = Button("Start", m, "START");
        moto.backBtn = Button("Back", m);
        moto.lockSpirte = Add<UISprite>("Lock", m).gameObject;
        moto.lockSpirte.GetComponent<UISprite>().spriteName = "lock";
        moto.unlockPrice = Make("UnlockPrice", m);
        Label("Label", moto.unlockPrice);
        moto.motoPlane = Make("MotoPlane", null, false);
        // The two corners are children of the selection plane, at local (-1, 1.2, 5) and (1, -0.8,
        // 5), so they span 2 units across and 2 units down.
        UIViewport viewport = Add<Camera>("MotoCamera", moto.motoPlane).gameObject.AddComponent<UIViewport>();
        viewport.topLeft = Make("TopLeft", m).transform;
        viewport.topLeft.localPosition = new Vector3(-1, 1.2f, 5);
        viewport.bottomRight = Make("BottomRight", m).transform;
        viewport.bottomRight.localPosition = new Vector3(1, -0.8f, 5);
        moto.motos = new GameObject[7];
        for (int i = 0; i < 7; i++)
        {
            // The seven models start inactive under MotoPlane at local z 10, so Show lists none of
            // them until they are activated.
            moto.motos[i] = Add<Renderer>("Moto" + (i + 1), moto.motoPlane, false).gameObject;
            moto.motos[i].transform.localPosition = new Vector3(0, 0, 10);
        }

        SelectSceneUI road = Make("SelectScenePlane", null, false).AddComponent<SelectSceneUI>();
        homeUI.selectScenePlane = road.gameObject;
        road.homepagePlane = home;
        GameObject s = road.gameObject;
        // The road selection plane repeats the name, coins, level and progress fields of the
        // motorbike plane.
        road.name = Add<UIInput>("NameInput", s);
        road.updateName = Button("UpUserName", s);
        road.coins = Label("Coins", s);
        road.lv = Label("Lv", s);
        road.pb = Add<UIProgressBar>("ExpBar", s);
        road.scene = Add<UISprite>("Scene", s);
        road.sceneName = Label("SceneName", s);
        road.unlockLv = Label("UnlockLv", s);
        road.lockObj = Add<UISprite>("Lock", s).gameObject;
        road.lockObj.GetComponent<UISprite>().spriteName = "lock";
        road.leftBtn = Button("Left", s);
        road.rightBtn = Button("Right", s);
        road.startBtn = Button("Start", s);
        road.backBtn = Button("Back", s);

    }

    static void GamePlay()
    {
        // The camera sits at (0, 7, -3), pitched 48 degrees. MotoControl sends MotoCarsh, IntoHole
        // and OutHole to it.
        MainCamera(new Vector3(0, 7, -3), new Vector3(48, 0, 0)).AddComponent<CameraControl>();
        Effects();

        // MotoControl finds this object by the PlayUI tag to send GameOver.
        PlayUI play = Make("PlayUI", null, true, "PlayUI").AddComponent<PlayUI>();
        GameObject p = play.gameObject;
        play.speed = Label("Speed", p);
        play.isKm = Label("Unit", p);
        play.score = Label("Score", p);
        play.level = Label("Level", p);
        play.cursor = Add<UISprite>("Dashboard", p);
        play.arrow = Add<UISprite>("Needle", p);
        play.gear = Add<UISprite>("Gear", p);
        play.pauseBtn = Button("PauseBtn", p);
        // The pause and game over planes are inactive children of PlayUI.
        play.pausePlane = Make("PausePlane", p, false);
        play.playBtn = Button("GoOn", play.pausePlane);
        play.replayBtn = Button("Replay", play.pausePlane);
        play.mainMenuBtn = Button("MainMenu", play.pausePlane);
        play.soundBtn = Button("Sound", play.pausePlane);
        play.vibrateBtn = Button("Vibrate", play.pausePlane);

        GameOverUI over = Make("GameOverPlane", p, false).AddComponent<GameOverUI>();
        play.gameOverPlane = over.gameObject;
        GameObject o = over.gameObject;
        over.gameOver = Label("GameOver", o, "Game Over").gameObject;
        over.gameOverNewRecord = Label("NewRecord", o, "New Record").gameObject;
        over.coins = Label("Coins", o);
        over.score = Label("Score", o);
        over.bestScore = Label("Best", o);
        over.playerLv = Label("Lv", o);
        over.pb = Add<UIProgressBar>("ExpBar", o);
        over.menuBtn = Button("Menu", o);
        over.replayBtn = Button("Replay", o);
        over.submitBtn = Button("Submit", o);

        Tips tips = Make("Tips", null).AddComponent<Tips>();
        GameObject t = tips.gameObject;
        tips.becareful = Label("BeCareful", t, "Be careful!", false);
        tips.becareful.gameObject.AddComponent<BeCareful>();
        // MotoControl starts the ride once this label is no longer active itself.
        tips.redayAndGo = Label("ReadyAndGo", t, "", false);
        tips.redayAndGo.gameObject.AddComponent<ReadyAndGo>();
        tips.speedUp = Label("SpeedUp", t, "Speed Up", false);
        tips.speedUp.gameObject.AddComponent<SpeedUpAnim>();
        SpeedUp lights = Make("Lights", tips.speedUp.gameObject).AddComponent<SpeedUp>();
        lights.speed = new Material[] { new Material(), new Material(), new Material() };
        tips.control1 = Label("ControlTip1", t, "Touch the left or right half to steer", false);
        tips.control1.gameObject.AddComponent<ControlTips>();
        tips.control2 = Label("ControlTip2", t, "Tilt the phone to steer", false);
        tips.control2.gameObject.AddComponent<ControlTips>();
        tips.score = Make("Bonus", t);
        // The inactive Prefabs holder keeps the three bonus templates out of sight.
        GameObject prefabs = Make("Prefabs", null, false);
        tips.lv1 = BonusLabel("Bonus1", prefabs);
        tips.lv2 = BonusLabel("Bonus2", prefabs);
        tips.lv3 = BonusLabel("Bonus3", prefabs);

        MotoControl bike = Make("Moto", null, true, "Player").AddComponent<MotoControl>();
        bike.tips = tips;
        bike.transform.position = new Vector3(0, 0.5f, 0);
        bike.gameObject.AddComponent<Renderer>();
        // The box is 0.8 wide and 2 long, and MotoControl.OnCollisionEnter ends the ride when it
        // touches an object tagged "car".
        bike.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.8f, 1, 2);
        Add<Wheel>("FrontWheel", bike.gameObject);
        Add<Wheel>("BackWheel", bike.gameObject);

        CarControl traffic = Make("CarControl", null).AddComponent<CarControl>();
        traffic.tips = tips;
        traffic.cars = new CarAI[10];
        string[] colors = { "Black", "Blue", "Red", "White", "Yellow" };
        for (int i = 0; i < traffic.cars.Length; i++)
        {
            CarAI car = Make("Car" + (i + 1), null, true, "car").AddComponent<CarAI>();
            // Sizes run 1 to 4 and speeds follow 12 - size * 1.5, so size 1 drives at 10.5 and
            // size 4 at 6.
            car.size = i % 4 + 1;
            car.color = i % 5 + 1;
            car.speed = 12 - car.size * 1.5f;
            // For i = 0 the look is "car1Black" and for i = 5 it is "car2Black". Over ten cars the
            // pairs of i % 4 and i % 5 never repeat.
            string look = "car" + car.size + colors[i % 5];
            Texture[] textures = { new Texture(look + "_left"), new Texture(look), new Texture(look + "_right") };
            // Each look must name a public CarAI field, which receives the left, straight and
            // right textures.
            typeof(CarAI).GetField(look).SetValue(car, textures);
            // Hidden until CarControl puts it on the road.
            Renderer body = car.gameObject.AddComponent<Renderer>();
            body.material.mainTexture = textures[1];
            body.enabled = false;
            BoxCollider box = car.gameObject.AddComponent<BoxCollider>();
            // The height is twice the car's y: a size 4 car gives 2 × car4Y[0] = 2.5, and any
            // other size gives 1.5. The length comes from carLength[size - 1].
            box.size = new Vector3(1.8f, (car.size == 4 ? CarControl.car4Y[0] : CarControl.initCarY) * 2, CarAI.carLength[car.size - 1]);
            // PlaceCar enables the colliders again when it puts the car on the road.
            box.enabled = false;
            traffic.cars[i] = car;
        }

        RoadManger road = Make("RoadManger", null, true, "RoadManger").AddComponent<RoadManger>();
        // RoadManger.Start indexes this array with Common.gameRoad, so there are five roads, 0 to
        // 4.
        road.roads = new Texture[] { new Texture("Road1"), new Texture("Road2"), new Texture("Road3"), new Texture("Road4"), new Texture("Road5") };
        road.segments = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            RoadMove segment = Make("Road" + i, null).AddComponent<RoadMove>();
            segment.index = i;
            // With the default length of 100 the segments sit at z -100, 0 and 100. Entering
            // segment 1 moves segment 0 forward by 3 × 100, from -100 to 200.
            segment.transform.position = new Vector3(0, 0, (i - 1) * road.length);
            segment.gameObject.AddComponent<Renderer>();
            Trigger(segment.gameObject, new Vector3(10, 6, road.length));
            road.segments[i] = segment.gameObject;
        }
        // One tunnel in the last segment; it comes round again with it.
        Trigger(Make("HoleIn", road.segments[2], true, "IntoHole"), new Vector3(10, 6, 1)).transform.localPosition = new Vector3(0, 0, -20);
        // At local z -20 and 20 in the segment at 100, the tunnel spans world z 80 to 120 until
        // that segment moves. MotoControl.OnTriggerEnter reacts to these tags.
        Trigger(Make("HoleOut", road.segments[2], true, "OutHole"), new Vector3(10, 6, 1)).transform.localPosition = new Vector3(0, 0, 20);
    }

    static GameObject Trigger(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        // Triggers let the bike pass through and send OnTriggerEnter instead of a collision. The
        // object is returned so the caller can position it.
        box.isTrigger = true;
        return go;
    }

    /// <summary>A "+N" label template: rises and fades over a second.</summary>
    static GameObject BonusLabel(string name, GameObject parent)
    {
        GameObject label = Add<UILabel>(name, parent).gameObject;
        label.AddComponent<TweenPosition>();
        // The alpha tween ends at 0, fully transparent.
        label.AddComponent<TweenAlpha>().to = 0;
        return label;
    }
}
