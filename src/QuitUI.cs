/*
 * Drives the quit dialog: Start routes its four buttons to BtnClick, and OnEnable reloads the
 * recommendation image from Common.bigIcon each time the dialog opens.
 */
using UnityEngine;

public class QuitUI : MonoBehaviour
{
   
	public UITexture recommandBig;
	public GameObject recommandBtn;
	public GameObject tryBtn;
	public GameObject cancelBtn;
	public GameObject exitBtn;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get (recommandBtn).onClick = BtnClick;
		UIEventListener.Get (tryBtn).onClick = BtnClick;
		UIEventListener.Get (cancelBtn).onClick = BtnClick;
		UIEventListener.Get (exitBtn).onClick = BtnClick;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	private void BtnClick (GameObject obj)
	{
		switch (obj.name) {
		case "RecommandBiglBtn":
			// The image and Try both open Common.recommandUrl, and only when an icon is present in
			// Common.bigIcon.
			if (Common.bigIcon != null) {
				Application.OpenURL(Common.recommandUrl);
			}
			break;
		case "Try":
			if (Common.bigIcon != null) {
				Application.OpenURL(Common.recommandUrl);
			}
			break;
		case "Exit":
			Application.Quit();
			break;
		case "Cancel":
			// Cancel hides the dialog and clears Common.isSetting.
			gameObject.SetActive(false);
			Common.isSetting = false;
			break;
		}
	}

	void OnEnable ()
	{
		recommandBig.mainTexture = Common.bigIcon;
	}
}
