/*
 * Shows a ten-row leaderboard. Only the player's own row comes from saved data; the other rows are
 * generated locally from fixed values and Random. OnEnable shows a loading indicator and starts
 * GetRank, which waits a random 2 to 5 seconds and then calls LoadData. LoadData builds a
 * fixed-looking top ten when the record's score is 0 or less. Otherwise it builds a window of
 * ranks around an estimate made from the best score. The rows are sorted by rank with CComparer
 * and written into rankUI, with the player's row in green at a larger size.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankUI : MonoBehaviour
{

	public GameObject[] rankUI;
	public GameObject loading;
	public GameObject rankItem;
	public GameObject closeBtn;
	private PlayerModel player;
	/// <summary>
	/// Set after the first successful fill, after which OnEnable skips reloading and rewiring. If
	/// the panel is hidden before the wait ends, the coroutine stops, this stays false, and the
	/// next opening starts over.
	/// </summary>
	private bool isFrist;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnEnable ()
	{
		if (!isFrist) {
			player = DataManger.GetInstance ().GetPlayerInfo ();
			loading.SetActive (true);
			rankItem.SetActive (false);
			StartCoroutine (GetRank ());
			UIEventListener.Get (closeBtn).onClick = BtnClick;
		}
	}

	IEnumerator GetRank ()
	{
		yield return new WaitForSeconds (Random.Range (2, 6));
		loading.SetActive (false);
		rankItem.SetActive (true);
		LoadData ();
		isFrist = true;
	}

	private void BtnClick (GameObject obj)
	{
		switch (obj.name) {
		case "Close":
			gameObject.SetActive(false);
			Common.isSetting = false;
			break;
		}
	}

	private void LoadData ()
	{
		List<RankModel> m_list;
		if (player.score <= 0)
			m_list = GetTop10 ();
		else
			m_list = GetRank (player.bestSocre);
		if (m_list != null && m_list.Count > 0) {
			// rankUI needs at least as many entries as the list, which has ten.
			for (int i=0; i<m_list.Count; i++) {
				if (m_list[i].isPlayer) {
					rankUI [i].transform.FindChild ("Rank").GetComponent<UILabel> ().color = Color.green;
					rankUI [i].transform.FindChild ("Rank").GetComponent<UILabel> ().fontSize = 30;
					rankUI [i].transform.FindChild ("Name").GetComponent<UILabel> ().color = Color.green;
					rankUI [i].transform.FindChild ("Name").GetComponent<UILabel> ().fontSize = 30;
					rankUI [i].transform.FindChild ("Score").GetComponent<UILabel> ().color = Color.green;
					rankUI [i].transform.FindChild ("Score").GetComponent<UILabel> ().fontSize = 30;
				} else {
					rankUI [i].transform.FindChild ("Rank").GetComponent<UILabel> ().color = Color.white;
					rankUI [i].transform.FindChild ("Rank").GetComponent<UILabel> ().fontSize = 20;
					rankUI [i].transform.FindChild ("Name").GetComponent<UILabel> ().color = Color.white;
					rankUI [i].transform.FindChild ("Name").GetComponent<UILabel> ().fontSize = 20;
					rankUI [i].transform.FindChild ("Score").GetComponent<UILabel> ().color = Color.white;
					rankUI [i].transform.FindChild ("Score").GetComponent<UILabel> ().fontSize = 20;
				}
				rankUI [i].transform.FindChild ("Rank").GetComponent<UILabel> ().text = m_list [i].rank.ToString ();
				rankUI [i].transform.FindChild ("Name").GetComponent<UILabel> ().text = m_list [i].playerName;
				rankUI [i].transform.FindChild ("Score").GetComponent<UILabel> ().text = m_list [i].score.ToString ();
			}
		}
	}

	/// <summary>
	/// Places the player among ten rows using the last digit of the estimated rank: 0 becomes 10,
	/// so rank 347 puts the player in row 7 and rank 20 in row 10. Rows above count down from the
	/// player's rank, giving ranks 346 to 341, with scores climbing 5–9 per row. Rows below count
	/// up, giving 348 to 350, with scores falling 5–9 per row and a floor of 0.
	/// </summary>
	private List<RankModel> GetRank (int score)
	{
		List<RankModel> m_list = new List<RankModel> ();
		int tempScore = score;
		int tempJudgeValue = 0;
		int tempIndex = GetPlayerRank (tempScore);
		string str = tempIndex.ToString ();
		int value = (int.Parse(str.Substring(str.Length-1,1))) % 10;
		if (value == 0) {
			value = 10;
		}
		for (int i = 0; i<10; i++) {
			RankModel tempModel = new RankModel ();
			if ((value - 1) == i) {
				tempModel.isPlayer = true;
				tempModel.playerName = "You";
				tempModel.rank = tempIndex;
				tempModel.score = score;
				tempScore = score;
				tempJudgeValue = 0;
			} else if ((value - 1) > i) {
				// For estimated ranks of 4 or less, the rows above are fixed at ranks 1–3 with
				// scores 999999, 899999 and 799999. Example: rank 2 gives row 1 at rank 1, the
				// player in row 2, and row 3 at fixed rank 3. Rows from 4 onward step down from
				// the player's score.
				if (tempIndex <= 4) {
					tempModel.isPlayer = false;
					tempModel.playerName = Generate (0);
					switch (i) {
					case 0:
						tempModel.rank = 1;
						tempModel.score = 999999;
						break;
					case 1:
						tempModel.rank = 2;
						tempModel.score = 899999;
						break;
					case 2:
						tempModel.rank = 3;
						tempModel.score = 799999;
						break;
					}
				} else {
					tempJudgeValue++;
					tempScore = tempScore + Random.Range (5, 10);
					// Caps generated scores at 799998 so they stay below the fixed third-place
					// score.
					if (tempScore > 799999) {
						tempScore = 799998;
					}
					tempModel.isPlayer = false;
					// Above rank 20000 every other row is named "Player". Otherwise Generate(70)
					// gives "Player" for 69 of its 99 rolls.
					if (tempIndex > 20000) {
						tempModel.playerName = "Player";
					} else {
						tempModel.playerName = Generate (70);
					}
					tempModel.rank = tempIndex - tempJudgeValue;
					tempModel.score = tempScore;
				}
			} else if ((value - 1) < i) {
				if (tempIndex <= 4) {
					tempJudgeValue--;
					tempModel.isPlayer = false;
					tempModel.playerName = Generate (0);
					switch (i) {
					case 1:
						tempModel.rank = 2;
						tempModel.score = 899999;
						break;
					case 2:
						tempModel.rank = 3;
						tempModel.score = 799999;
						break;
					default:
						tempScore = tempScore - Random.Range (5, 10);
						if (tempScore <= 0) {
							tempScore = 0;
						}
						if (tempScore > 799999) {
							tempScore = 799998;
						}
						tempModel.isPlayer = false;
						tempModel.playerName = Generate (10);
						tempModel.rank = tempIndex - tempJudgeValue;
						tempModel.score = tempScore;
						break;
					}
				} else {
					tempJudgeValue--;
					if (tempScore > 799999) {
						tempScore = 799998;
					}
					tempScore = tempScore - Random.Range (5, 10);
					if (tempScore <= 0) {
						tempScore = 0;
					}
					tempModel.isPlayer = false;
					if (tempIndex > 20000) {
						tempModel.playerName = "Player";
					} else {
						tempModel.playerName = Generate (70);
					}
					tempModel.rank = tempIndex - tempJudgeValue;
					tempModel.score = tempScore;
				}
			}
			m_list.Add (tempModel);
		}
		// Sorts by ascending rank, so the best rank is drawn in the first row.
		m_list.Sort (new CComparer ());
		return m_list;
	}

	/// <summary>
	/// Ranks 1–10, starting at 954717 and dropping 5000–7999 per row. No row is marked as the
	/// player, so none is highlighted.
	/// </summary>
	private List<RankModel> GetTop10 ()
	{
		List<RankModel> m_list = new List<RankModel> ();
		for (int i=0; i<10; i++) {
			RankModel tempModel = new RankModel ();
			tempModel.rank = i + 1;
			tempModel.playerName = Generate (0);
			tempModel.score = i == 0 ? 954717 : m_list [i - 1].score - Random.Range (5000, 8000);
			m_list.Add (tempModel);
		}
		m_list.Sort (new CComparer ());
		return m_list;
	}

	private void DataLoading ()
	{
	}

	/// <summary>
	/// Rolls 1–99 and returns "Player" when the roll is below the threshold, so a threshold of 0
	/// always picks from Common.NAME.
	/// </summary>
	public string Generate (int playerNameValue)
	{
		int num = Random.Range (1, 100);
		if (num < playerNameValue) {
			return "Player";
		}
		return Common.NAME [Random.Range (0, Common.NAME.Length)];
	}

	/// <summary>
	/// Higher best scores map to smaller rank numbers. Outside the top three bands the rank is
	/// random within each band, with an exclusive upper bound. Example: 700000 gives 11–30, and
	/// anything under 2000 gives 29991–29999.
	/// </summary>
	private int GetPlayerRank (int score)
	{
		if (score >= 1000000) {
			return 1;
		}
		if (score < 1000000 && score >= 900000) {
			return 2;
		}
		if (score < 900000 && score >= 800000) {
			return 3;
		}
		if (score < 800000 && score >= 750000) {
			return Random.Range (4, 11);
		}
		if (score < 750000 && score >= 650000) {
			return Random.Range (11, 31);
		}
		if (score < 650000 && score >= 550000) {
			return Random.Range (31, 51);
		}
		if (score < 550000 && score >= 450000) {
			return Random.Range (51, 101);
		}
		if (score < 450000 && score >= 380000) {
			return Random.Range (101, 201);
		}
		if (score < 380000 && score >= 300000) {
			return Random.Range (201, 301);
		}
		if (score < 300000 && score >= 250000) {
			return Random.Range (301, 501);
		}
		if (score < 250000 && score >= 200000) {
			return Random.Range (501, 1001);
		}
		if (score < 200000 && score >= 160000) {
			return Random.Range (1001, 2001);
		}
		if (score < 160000 && score >= 100000) {
			return Random.Range (2001, 3001);
		}
		if (score < 100000 && score >= 50000) {
			return Random.Range (3001, 4001);
		}
		if (score < 50000 && score >= 20000) {
			return Random.Range (4001, 5001);
		}
		if (score < 20000 && score >= 10000) {
			return Random.Range (5001, 10001);
		}
		if (score < 10000 && score >= 2000) {
			return Random.Range (10001, 20001);
		}
		if (score < 2000) {
			return Random.Range (29991, 30000);
		}
		return 29999;
	}

	/// <summary>
	/// Orders by ascending rank; equal ranks compare as 0.
	/// </summary>
	private class CComparer : Comparer<RankModel>
	{
		public override int Compare (RankModel left, RankModel right)
		{
			if (left.rank < right.rank)
				return -1;
			if (left.rank == right.rank)
				return 0;
			return 1;
		}
	}
}
