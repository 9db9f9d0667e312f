/*
 * Shows in-race tip labels and floating score popups. The tip methods only activate their label.
 * AddScore copies up to three popup labels from the lv1, lv2 and lv3 templates under score and
 * places each by side. For each popup it calls Overtake, which plays the coin sound and adds
 * score, 10 coins and 10 experience to the PlayUI it found by tag.
 */
using UnityEngine;

public class Tips : MonoBehaviour {

    public UILabel becareful,redayAndGo,speedUp,control1,control2;
    public GameObject score,lv1,lv2,lv3;      //lv1-1级加分等级  lv2-2及加等级  lv3-大技加分
    /// <summary>
    /// Looked up on the first AddScore call; Overtake relies on it already being set.
    /// </summary>
    private PlayUI play;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BeCareful(){    //请小心弯道
        Display(becareful.gameObject);
    }

    public void ReadyGO(){
        Display(redayAndGo.gameObject);
    }

    public void SpeedUp(){
        Display(speedUp.gameObject);
    }

    public void ControlTip1(){  //模式一提示
        Display(control1.gameObject);
    }

    public void ControlTip2(){  //模式二提示
        Display(control2.gameObject);
    }

    private void OnFinished(){

    }

    public void AddScore(int lv,int leftAndright,bool isSuper){     //增加分数动画
        //在这里计算分数
        if(play == null){
            // Needs an object in the scene tagged PlayUI that carries a PlayUI component.
            play = GameObject.FindGameObjectWithTag("PlayUI").GetComponent<PlayUI>();
        }
        GameObject tempObj = Instantiate(lv1) as GameObject;
        tempObj.transform.parent = this.score.transform;
        // Resets the copy's scale after parenting so it shows at unit scale under score.
        tempObj.transform.localScale = Vector3.one;
        // Side 1 places the popup at x -200 and side 2 at x 100, each rising 200 units; any other
        // value keeps the template's tween positions.
        switch(leftAndright){
            case 1:
                tempObj.GetComponent<TweenPosition>().from = new Vector3(-200,0,0);
                tempObj.GetComponent<TweenPosition>().to = new Vector3(-200,200,0);
                break;
            case 2:
                tempObj.GetComponent<TweenPosition>().from = new Vector3(100,0,0);
                tempObj.GetComponent<TweenPosition>().to = new Vector3(100,200,0);
                break;
            default:
                break;
        }
        int score = 0;
        // Levels 1, 2 and 3 give 10, 20 and 30 points; any other level gives 0 but still shows a
        // popup and calls Overtake.
        switch(lv){
            case 1:
                score = 10;
                break;
            case 2:
                score = 20;
                break;
            case 3:
                score = 30;
                break;
        }
        tempObj.GetComponent<UILabel>().text = "+"+score;

        Overtake(score);
        // Each extra row starts 90 units lower so the popups stack. For example, lv 2, gear 3 and
        // isSuper true show +20, +3 and +3, and add 26 score, 30 coins and 30 exp.
        if(MotoControl.gear > 1){ //计算倍率得分
            GameObject tempObj2 = Instantiate(lv2) as GameObject;
            tempObj2.transform.parent = this.score.transform;
            tempObj2.transform.localScale = Vector3.one;
            switch(leftAndright){
                case 1:
                    tempObj2.GetComponent<TweenPosition>().from = new Vector3(-200,-90,0);
                    tempObj2.GetComponent<TweenPosition>().to = new Vector3(-200,110,0);
                    break;
                case 2:
                    tempObj2.GetComponent<TweenPosition>().from = new Vector3(100,-90,0);
                    tempObj2.GetComponent<TweenPosition>().to = new Vector3(100,110,0);
                    break;
                default:
                    break;
            }
            tempObj2.GetComponent<UILabel>().text = "+"+MotoControl.gear;
            Overtake(MotoControl.gear);
        }

        if(isSuper){    //大技得分
            GameObject tempObj3 = Instantiate(lv3) as GameObject;
            tempObj3.transform.parent = this.score.transform;
            tempObj3.transform.localScale = Vector3.one;
            switch(leftAndright){
                case 1:
                    tempObj3.GetComponent<TweenPosition>().from = new Vector3(-200,-180,0);
                    tempObj3.GetComponent<TweenPosition>().to = new Vector3(-200,20,0);
                    break;
                case 2:
                    tempObj3.GetComponent<TweenPosition>().from = new Vector3(100,-180,0);
                    tempObj3.GetComponent<TweenPosition>().to = new Vector3(100,20,0);
                    break;
                default:
                    break;
            }
            // The super bonus also uses the gear value, and it is added even when gear is 1 or
            // less.
            tempObj3.GetComponent<UILabel>().text = "+"+MotoControl.gear;
            Overtake(MotoControl.gear);
        }
    }

    /// <summary>
    /// Activates the object only when it is inactive; a tip that is already visible is left
    /// unchanged.
    /// </summary>
    private void Display(GameObject obj){
        if(!obj.activeInHierarchy){
            obj.SetActive(true);
        }
    }

    private void Overtake(int score){   //超越玩家
        GameObject.FindGameObjectWithTag("EffectSound").GetComponent<EffectSound>().AddCoins();     //金币音效
        play.AddScore(score);
        play.AddCoins(10);
        play.AddExp(10);
    }
}
