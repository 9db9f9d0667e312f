/*
 * Runs the end-of-run screen. On enable it reads the player model, shows the normal or the
 * new-record header, and primes the counters. Update then counts coins and score up and fills the
 * experience bar frame by frame, raising the player's level each time the bar fills, and it
 * reveals the buttons only once all three counters are done. BtnClick saves the model and then
 * loads the home scene, starts a new run, or reports the score. State between these steps lives in
 * the private counter fields and the shared Common flags.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour
{
    public GameObject gameOver;
    public GameObject gameOverNewRecord;

    public GameObject menuBtn;
    public GameObject replayBtn;
    public GameObject submitBtn;

    public UILabel coins;
    public UILabel score;
    public UILabel bestScore;
    public UILabel playerLv;
    public UIProgressBar pb;
    PlayerModel player;

    /// <summary>
    /// coinsTemp and scoreTemp hold what is still to be counted up, while coinsShow and scoreShow
    /// hold what the labels show so far.
    /// </summary>
    private int coinsTemp;
    private int coinsShow;

    private int scoreTemp;
    private int scoreShow;

    private int needExp;
    /// <summary>
    /// Both are fractions of needExp: the value is the fill shown now, and the total is how much
    /// fill this run's experience still has to add.
    /// </summary>
    private float tempProgressBarTotalValue;
    private float tempProgressBarValue;

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Common.isGameOver = true;

        // All three buttons share one handler, which tells them apart by the object name.
        UIEventListener.Get(menuBtn).onClick = BtnClick;
        UIEventListener.Get(replayBtn).onClick = BtnClick;
        UIEventListener.Get(submitBtn).onClick = BtnClick;


        // They are hidden here so nothing can be clicked until Update has finished the count-up.
        menuBtn.SetActive(false);
        replayBtn.SetActive(false);
        submitBtn.SetActive(false);

        player = DataManger.GetInstance().GetPlayerInfo();

        coinsShow = 0;
        scoreShow = 0;
        needExp = DataSupport.lvUpExp(player.playerLevel);
        coinsTemp = player.coins;
        // A score equal to the stored best also counts as a new record.
        if (player.score >= player.bestSocre)
        {
            gameOverNewRecord.SetActive(true);
            gameOver.SetActive(false);
        }
        else
        {
            gameOverNewRecord.SetActive(false);
            gameOver.SetActive(true);
        }
        scoreTemp = (int)player.score;
        bestScore.text = player.bestSocre + string.Empty;
        playerLv.text = "lv." + player.playerLevel;

        // Example: with needExp 100, playerTotalExp 60 and playerExp 70, the bar starts at 0.6
        // with 0.7 still to add.
        tempProgressBarValue = (float)player.playerTotalExp / needExp;
        tempProgressBarTotalValue = (float)player.playerExp / needExp;
        pb.value = tempProgressBarValue;

        // At level 20 the bar shows full and nothing is added, so the buttons can appear at once.
        if (player.playerLevel >= 20)
        {
            tempProgressBarTotalValue = 0;
            pb.value = 1f;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (coinsTemp != 0)
        {
            // Integer division is above zero only while ten or more are left, so 37 coins show as
            // 10, 20 and 30, then 37 on the fourth frame.
            if (coinsTemp / 10 > 0)
            {
                coinsTemp -= 10;
                coinsShow += 10;
            }
            else
            {
                coinsShow += coinsTemp;
                coinsTemp = 0;
            }
            coins.text = "+" + coinsShow;
        }

        if (scoreTemp != 0)
        {
            // Same stepping as the coins, in hundreds.
            if (scoreTemp / 100 > 0)
            {
                scoreTemp -= 100;
                scoreShow += 100;
            }
            else
            {
                scoreShow += scoreTemp;
                scoreTemp = 0;
            }
            score.text = string.Empty + scoreShow;
        }

        if (tempProgressBarTotalValue > 0)
        {

            // The bar grows by 0.01 per frame until it reaches 1, and then the else branch raises
            // the level.
            if (pb.value < 1)
            {
                tempProgressBarTotalValue -= 0.01f;
                tempProgressBarValue += 0.01f;
                pb.value = tempProgressBarValue;
            }
            else
            {
                // Carries over the experience left after filling this level: in the example, 70
                // minus the 40 still needed leaves 30, which sets the next fill against the new
                // level's needExp.
                player.playerExp -= (needExp - player.playerTotalExp);
                player.playerLevel++;
                playerLv.text = "lv." + player.playerLevel;
                needExp = DataSupport.lvUpExp(player.playerLevel);
                tempProgressBarTotalValue = (float)player.playerExp / needExp;
                // The new level starts empty, and SaveData later adds the leftover playerExp to
                // it.
                player.playerTotalExp = 0;
                pb.value = 0;
                tempProgressBarValue = 0;
                // Reaching level 20 ends the animation with an empty bar.
                if (player.playerLevel >= 20)
                {
                    tempProgressBarTotalValue = 0;
                    tempProgressBarValue = 0;
                }
            }
        }

        // Menu, Replay and Submit appear only once all three counters have finished.
        if (scoreTemp == 0 && coinsTemp == 0 && tempProgressBarTotalValue <= 0)
        {
            menuBtn.SetActive(true);
            replayBtn.SetActive(true);
            submitBtn.SetActive(true);
        }
    }

    void BtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            case "Menu":
                // The model is saved before the scene load so the new scene reads the updated
                // values.
                SaveData();
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }
                if (Common.isPause)
                {
                    Common.isPause = false;
                }
                if (Common.isGameOver)
                {
                    this.gameObject.SetActive(false);
                    Common.isGameOver = false;
                }
                Common.isCrash = false;
                Common.isControl = false;
                Common.gameLevel = 1;
                // Counts toward the interstitial that HomePageUI.Init shows once this reaches 5.
                Common.showADTimes++;
                Application.LoadLevel("HomePage");
                break;
            case "Submit":
                // Reports the stored best score rather than this run's score, and the screen stays
                // open.
                TopCenter.GetInstance().ReportScore(player.bestSocre);
                break;

            case "Replay":
                Common.showADTimes++;
                SaveData();
                Replay();
                break;
        }
    }

    void SaveData()
    {
        player.totalCoins += player.coins;
        // Below level 20 the leftover experience is kept as progress; at the cap, progress is
        // cleared.
        if (player.playerLevel < 20)
        {
            player.playerTotalExp += player.playerExp;
        }
        else
        {
            player.playerTotalExp = 0;
        }
        GameData.Save<PlayerModel>("Player", player);
    }
    /// <summary>
    /// Resets the time scale and the shared flags the same way as the Menu case, but reloads
    /// GamePlay.
    /// </summary>
    void Replay()
    {
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
        if (Common.isPause)
        {
            Common.isPause = false;
        }
        if (Common.isGameOver)
        {
            this.gameObject.SetActive(false);
            Common.isGameOver = false;
        }
        Common.isCrash = false;
        Common.isControl = false;
        Common.gameLevel = 1;
        Application.LoadLevel("GamePlay");
    }
}
