/*
 * Runs the bike selection screen. Each time it is enabled, init reads the saved bike, plays the
 * bike music, wires the buttons and name input, loads the player record, shows level progress,
 * then calls CheckStatus. Left and Right move tempMoto within 0–6, and CheckStatus refreshes the
 * shown model, the arrows, coins, lock state, price and bonuses. Lock state lives as '0'/'1'
 * characters at even positions of player.unlockMoto. Start either launches GamePlay with an
 * unlocked bike or spends coins to unlock the shown one.
 */
using UnityEngine;
using XMLData;
using ConditionData;

public class SelectMotoUI : MonoBehaviour
{
	public UIInput name;
	public UILabel coins;
	public UILabel scoreBonus;
	public UILabel coinsBouns;
	public UILabel lv;
	public UIProgressBar pb;
	public GameObject leftBtn;
	public GameObject rightBtn;
	public GameObject startBtn;
	public GameObject backBtn;
	public GameObject updateName;
	public GameObject lockSpirte;
	public GameObject unlockPrice;
	public GameObject motoPlane;
	public GameObject homepagePlane;
	public GameObject[] motos;
	private PlayerModel player;
	/// <summary>
	/// Price of the shown bike. CheckStatus sets it only when that bike is locked, so it must have
	/// run for the current tempMoto before Start uses it.
	/// </summary>
	private int unlockCoins;
	/// <summary>
	/// The bike being browsed. It is copied to Common.currentMoto only on Start or Back, and only
	/// when that bike is unlocked.
	/// </summary>
	private int tempMoto;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Registered in init by method name through EventDelegate, so a rename breaks the binding.
	/// </summary>
	public void OnSubmit ()
	{
		player.name = name.value;
		GameData.Save<PlayerModel> ("Player", player);
	}

	void OnEnable ()
	{
		init ();
	}

	private void init ()
	{
		Common.currentMoto = GameStatus.GetCurrentMoto ();
		tempMoto = Common.currentMoto;
		Camera.main.transform.FindChild ("BGM").GetComponent<BGM> ().PlayBGM (BGM.BGMType.Moto);
		UIEventListener.Get (leftBtn).onClick = BtnClick;
		UIEventListener.Get (rightBtn).onClick = BtnClick;
		UIEventListener.Get (startBtn).onClick = BtnClick;
		UIEventListener.Get (backBtn).onClick = BtnClick;
		UIEventListener.Get (updateName).onClick = BtnClick;
		EventDelegate t_ed = new EventDelegate (this, "OnSubmit");
		name.onSubmit.Add (t_ed);
		motos [Common.currentMoto].SetActive (true);
		player = DataManger.GetInstance ().GetPlayerInfo ();
		name.value = player.name;
		// The float cast avoids integer division. Example: 30 of 120 exp gives a bar at 0.25.
		pb.value = (float)player.playerTotalExp / DataSupport.lvUpExp (player.playerLevel);
		lv.text = "lv." + player.playerLevel;
		motoPlane.SetActive (true);
		CheckStatus ();
	}

	private void BtnClick (GameObject obj)
	{
		switch (obj.name) {
		case "Left":
			if (tempMoto != 0) {
				tempMoto--;
				ChangeDisplay (tempMoto);
				CheckStatus ();
			}
			break;
		case "Right":
			// 6 is the last bike index; CheckStatus hides the right arrow at that same index.
			if (tempMoto != 6) {
				tempMoto++;
				ChangeDisplay (tempMoto);
				CheckStatus ();
			}
			break;
		case "Start":
			if (GetMotoStatus (tempMoto)) {
				Common.currentMoto = tempMoto;
				GameStatus.SetCurrentMoto (tempMoto);
				Application.LoadLevel ("GamePlay");
				AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
      		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
				jo.Call ("showAdmob");
			} else 
		if (player.totalCoins >= unlockCoins) {
				player.totalCoins -= unlockCoins;
				UnlockMoto (tempMoto);
				CheckStatus ();
				GameObject.FindGameObjectWithTag ("Warning").GetComponent<Wanring> ().WarningMessage ("Unlocked", new Vector3 (0, -170, 0));
			} else {
				GameObject.FindGameObjectWithTag ("Warning").GetComponent<Wanring> ().WarningMessage ("Lack of coins", new Vector3 (0, -170, 0));
			}
			break;
		case "Back":
			motoPlane.SetActive (false);
			gameObject.SetActive (false);
			homepagePlane.SetActive (true);
			// A locked bike chosen in browsing is not kept; the previously saved bike stays
			// current.
			if (GetMotoStatus (tempMoto)) {
				Common.currentMoto = tempMoto;
				GameStatus.SetCurrentMoto (Common.currentMoto); 
			}
			AndroidJavaClass jc1 = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
      AndroidJavaObject jo1 = jc1.GetStatic<AndroidJavaObject>("currentActivity");  
			jo1.Call ("showAdmob");
			break;
		case "UpUserName":
			player.name = name.value;
			GameData.Save<PlayerModel> ("Player", player);
			break;
		}
	}

	private void ChangeDisplay (int index)
	{
		int count = motos.Length;
		for (int i=0; i<count; i++) {
			if (index == i) {
				motos [i].SetActive (true);
			} else {
				motos [i].SetActive (false);
			}
		}
	}

	private void CheckStatus ()
	{
		ChangeDisplay (tempMoto);
		if (tempMoto == 0) {
			leftBtn.SetActive (false);
			rightBtn.SetActive (true);
		} else if (tempMoto > 0 
			&& tempMoto < 6) {
			leftBtn.SetActive (true);
			rightBtn.SetActive (true);
		} else {
			leftBtn.SetActive (true);
			rightBtn.SetActive (false);
		}
		// Concatenating with string.Empty turns the coin count into label text.
		coins.text = player.totalCoins + string.Empty;
		MotoModel t_model = DataManger.GetInstance ().GetMotoAttribute (tempMoto + 1);
		if (GetMotoStatus (tempMoto)) {
			if (lockSpirte.activeInHierarchy) {
				lockSpirte.SetActive (false);
			}
			startBtn.transform.FindChild ("Label").GetComponent<UILabel> ().text = "START";
			unlockPrice.SetActive (false);
		} else {
			if (!lockSpirte.activeInHierarchy) {
				lockSpirte.SetActive (true);
			}
			unlockCoins = t_model.unlockCoins;
			startBtn.transform.FindChild ("Label").GetComponent<UILabel> ().text = "UNLOCK";
			unlockPrice.SetActive (true);
			unlockPrice.transform.FindChild ("Label").GetComponent<UILabel> ().text = t_model.unlockCoins.ToString ();
		}
		if (tempMoto != 0) {
			scoreBonus.gameObject.SetActive (true);
			coinsBouns.gameObject.SetActive (true);
			// Bonuses are fractions shown as percentages, so 0.2 reads "20%". Index 0 hides both
			// labels.
			scoreBonus.text = "Score Bonus: " + t_model.scoreBonus * 100 + "%";
			coinsBouns.text = "Coins Bonus: " + t_model.coinsBonus * 100 + "%";
		} else {
			scoreBonus.gameObject.SetActive (false);
			coinsBouns.gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Reads the character at index × 2, so bike 3 is stored at position 6. The string needs at
	/// least 13 characters to hold bike 6.
	/// </summary>
	private bool GetMotoStatus (int index)
	{
		char[] str = player.unlockMoto.ToCharArray ();
		if (str [index * 2] == '0') {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reports the unlock to the Android activity with a one-based name, such as "UnlockMoto4" for
	/// index 3. It then sets that bike's character to '1' and saves the record.
	/// </summary>
	private void UnlockMoto (int index)
	{
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");  
      	AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");  
		jo.Call ("UnlockEvent", "UnlockMoto" + (index+1));  
		char[] str = player.unlockMoto.ToCharArray ();
		str [index * 2] = '1';
		player.unlockMoto = new string (str);
		GameData.Save<PlayerModel> ("Player", player);
	}
}
