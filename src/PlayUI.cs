/*
 * Runs the in-ride speedometer, score and gear display, and the pause and game-over menus. Init
 * loads the saved player record, resets the per-ride score, coins and experience, adds the current
 * bike's score bonus to the multiplier and routes every button to BtnClick. Each frame, Update
 * reads the static speed and gear from MotoControl and the flags in Common, converts the speed to
 * the chosen unit, grants coins once a second, adds to the score while the ride is live and moves
 * the dashboard cursor and needle. Pausing sets Time.timeScale to 0 and Common.isPause, and GoOn,
 * Replay and MainMenu all set the timescale back to 1 before play resumes or a scene loads.
 */
using UnityEngine;
using System.Collections;
using XMLData;
using ConditionData;

public class PlayUI : MonoBehaviour
{

	public UILabel speed;
	public UILabel score;
	public UILabel level;
	public UILabel isKm;
	public UISprite cursor;
	public UISprite arrow;
	public UISprite gear;

	public GameObject playBtn;
	public GameObject pauseBtn;
	public GameObject replayBtn;
	public GameObject mainMenuBtn;
	public GameObject soundBtn;
	public GameObject vibrateBtn;
	public GameObject pausePlane;
	public GameObject gameOverPlane;
	/// <summary>
	/// Needle angle in degrees, from 0 at minSpeed up to a cap of 180.
	/// </summary>
	private float rotAngle;
	private PlayerModel player = new PlayerModel ();
	/// <summary>
	/// Score multiplier: a base of 1.5 plus the current bike's scoreBonus, added once in Init.
	/// </summary>
	private float scoreBouns=1.5f;
	/// <summary>
	/// False while the gear pop animation runs, so a second Recovery cannot start on top of it.
	/// </summary>
	private bool isGearAnim = true;
	/// <summary>
	/// Last gear the pop animation caught up with. A gear change that differs from this value
	/// triggers the pop.
	/// </summary>
	private int currentGear=1;
	/// <summary>
	/// Countdown to the next coin payout. It runs on scaled time, so it stops while Time.timeScale
	/// is 0.
	/// </summary>
	private float getCoinsTime = 1f;

	void Start ()
	{
		Init ();
	}

	private void Init ()
	{
		// The screen stays on during a ride.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		player = DataManger.GetInstance ().GetPlayerInfo ();
		player.score = 0;
		player.coins = 50;
		player.playerExp = 20;
		// The attribute lookup takes currentMoto + 1, the same offset SelectMotoUI uses for its
		// bike index.
		scoreBouns += DataManger.GetInstance ().GetMotoAttribute (Common.currentMoto + 1).scoreBonus;
		UIEventListener.Get (playBtn).onClick = BtnClick;
		UIEventListener.Get (pauseBtn).onClick = BtnClick;
		UIEventListener.Get (replayBtn).onClick = BtnClick;
		UIEventListener.Get (mainMenuBtn).onClick = BtnClick;
		UIEventListener.Get (soundBtn).onClick = BtnClick;
		UIEventListener.Get (vibrateBtn).onClick = BtnClick;
		// Replay and MainMenu each add one to showADTimes. Resetting it to 1 means four more of
		// those presses are needed before the interstitial is requested again.
		if (Common.showADTimes >= 5) {
			Common.showADTimes = 1;
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
      		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
			jo.Call ("ShowInterstitialAd");
		}
	}

	void Update ()
	{
		BackPause ();
		getCoinsTime -= Time.deltaTime;
		if (Common.isMph) {
			// 3.6 turns the speed into km/h and 0.6213712 turns km/h into mph. The +0.001 lifts
			// values that fall just short of a whole number before the int cast. Example: speed 30
			// gives 108 km/h, then 67.1 mph, shown as 67.
			speed.text = ((int)(MotoControl.currentSpeed * 3.6f * 0.6213712f + 0.001f)).ToString ();
			isKm.text = "Mph";
			if(getCoinsTime<=0){
				getCoinsTime = 1f;
				// The coin threshold is read back from the label just written: 60 mph here, or 96
				// in km/h mode, pays 15 coins a second, and anything slower pays 5.
				if(int.Parse(speed.text)>=60){
					AddCoins(15);
				}
				else{
					AddCoins(5);
				}
			}
		} else {
			// The km/h figure is the mph value times 1.6, not the 3.6 value. Example: speed 30
			// gives 67.109 × 1.6 = 107.37, shown as 107 rather than 108.
			speed.text = ((int)((MotoControl.currentSpeed * 3.6f * 0.6213712f + 0.001f) * 1.6f)).ToString ();
			isKm.text = "Km/h";
			if(getCoinsTime<=0){
				getCoinsTime = 1f;
				if(int.Parse(speed.text)>=96){
					AddCoins(15);
				}
				else{
					AddCoins(5);
				}
			}
		}
		// Score and dashboard change only while the ride is live: not paused, not over, and the
		// player has control.
		if (!Common.isPause && !Common.isGameOver && Common.isControl) {
			// Example: a 0.02 s frame at speed 30, gear 2 and multiplier 1.5 adds 1.8 points.
			player.score = player.score + Time.deltaTime * MotoControl.currentSpeed * MotoControl.gear * scoreBouns;
			score.text = player.score.ToString ("000000");
			// Splits the minSpeed–maxSpeed range into 12 equal bands. Example: min 0, max 60 gives
			// a band width of 5, so speed 27 is band 5 and shows sprite dashboard_6. At or above
			// maxSpeed the band is clamped to 11. Below minSpeed the index goes negative and the
			// sprite is left as it was.
			int index = (int)((MotoControl.currentSpeed - MotoControl.minSpeed) / ((MotoControl.maxSpeed - MotoControl.minSpeed) / 12));
			if (index >= 12) {
				index = 11;
			}
			if (index >= 0) {
				cursor.spriteName = "dashboard_" + (index + 1);
			}
			// Each band is worth 15°, so the 12 bands span 180°. Speed 27 in the example above
			// gives 5.4 × 15 = 81°.
			rotAngle = (MotoControl.currentSpeed - MotoControl.minSpeed) / ((MotoControl.maxSpeed - MotoControl.minSpeed) / 12) * 15;
			if (rotAngle > 180) {
				rotAngle = 180;
			}
			if (arrow.gameObject.transform.localEulerAngles.z > -180) {
				arrow.gameObject.transform.localEulerAngles = new Vector3 (0, 0, -rotAngle);
			}
		}
		
		level.text = "Level-" + Common.gameLevel;
		gear.spriteName = "x" + MotoControl.gear;
		// If the gear changes again while the animation runs, the mismatch is caught after
		// Recovery finishes and the pop plays once more.
		if(currentGear!=MotoControl.gear&&isGearAnim){
			StartCoroutine(Recovery());
			isGearAnim = false;
		}
	}
	/// <summary>
	/// Scales the gear icon up to 1.5 over 0.25 s and back to 1 over the next 0.25 s. Only after
	/// both steps does it re-arm isGearAnim and record the gear.
	/// </summary>
	IEnumerator Recovery(){
		TweenScale.Begin(gear.gameObject,0.25f,new Vector3(1.5f,1.5f,1.5f));
		yield return new WaitForSeconds(0.25f);
		TweenScale.Begin(gear.gameObject,0.25f,Vector3.one);
		yield return new WaitForSeconds(0.25f);
		isGearAnim = true;
		currentGear = MotoControl.gear;
	}

	private void BackPause ()
	{
		// The Android back key, or F12 on any platform, works like the pause button.
		if ((Application.platform == RuntimePlatform.Android && Input.GetKeyDown (KeyCode.Escape)) || Input.GetKeyDown(KeyCode.F12)) {
			if (!Common.isGameOver) {
				Time.timeScale = 0;
				Common.isPause = true;
				pausePlane.SetActive (true);
				InitStatus ();
			}
		}
	}

	private void BtnClick (GameObject obj)
	{
		// Cases match on the GameObject's name, so the button names in the scene must equal these
		// strings.
		switch (obj.name) {
		case "PauseBtn":
			if (!Common.isGameOver) {
				Time.timeScale = 0;
				Common.isPause = true;
				pausePlane.SetActive (true);
				InitStatus ();
			}
			break;
		case "GoOn":
			Time.timeScale = 1;
			Common.isPause = false;
			pausePlane.SetActive (false);
			break;
		case "Replay":
			Replay ();
			Common.isPause = false;
			Common.showADTimes++;
			break;
		case "MainMenu":
			if (Time.timeScale == 0) {
				Time.timeScale = 1;
			}
			Common.isCrash = false;
			Common.isControl = false;
			Common.isPause = false;
			Common.gameLevel = 1;
			Common.showADTimes++;
			Application.LoadLevel ("HomePage");
			break;
		case "Sound":
			Common.isSound = !Common.isSound;
			if (Common.isSound) {
				soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_open";
			} else {
				soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_close";
			}
			// The setting is stored as the bool's text, "True" or "False".
			GameStatus.SetSoundStatus (Common.isSound.ToString ());
			break;
		case "Vibrate":
			Common.isVibrat = !Common.isVibrat;
			if (Common.isVibrat) {
				vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_on";
			} else {
				vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_off";
			}
			GameStatus.SetVibrateStatus (Common.isVibrat.ToString ());
			break;
		}
	}


	/// <summary>
	/// AddScore, AddCoins and AddExp change only the in-memory player record used for this ride.
	/// </summary>
	public void AddScore (int score)
	{
		player.score = player.score + score;
	}

	public void AddCoins (int coins)
	{
		player.coins = player.coins + coins;
	}

	public void AddExp (int exp)
	{
		player.playerExp += exp;
	}

	private void InitStatus ()
	{
		if (Common.isSound) {
			soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_open";
		} else {
			soundBtn.GetComponent<UIButton>().normalSprite = "pause_btn_sound_close";
		}
		if (Common.isVibrat) {
			vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_on";
		} else {
			vibrateBtn.GetComponent<UIButton>().normalSprite = "pause_btn_shake_off";
		}
	}

	/// <summary>
	/// Keeps the higher of the old best and the truncated ride score, saves the whole record under
	/// "Player", then shows the game-over panel after a 2 s delay on scaled time.
	/// </summary>
	private void GameOver ()
	{
		if (player.score > player.bestSocre) {
			player.bestSocre = (int)player.score;
		}
		GameData.Save<PlayerModel> ("Player", player);
		StartCoroutine (DisplayGameOverUI ());
	}

	IEnumerator DisplayGameOverUI ()
	{
		yield return new WaitForSeconds (2.0f);
		gameOverPlane.SetActive (true);
	}

	/// <summary>
	/// Clears the pause, game-over, crash and control flags and resets the level to 1 before
	/// reloading GamePlay. The timescale goes back to 1 so the new scene is not frozen.
	/// </summary>
	private void Replay ()
	{
		if (Time.timeScale == 0) {
			Time.timeScale = 1;
		}
		if (Common.isPause) {
			pausePlane.SetActive (false);
			Common.isPause = false;
		}
		if (Common.isGameOver) {
			Common.isGameOver = false;
		}
		Common.isCrash = false;
		Common.isControl = false;
		Common.gameLevel = 1;
		Application.LoadLevel ("GamePlay");
	}
}
