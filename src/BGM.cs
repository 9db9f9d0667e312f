/*
 * Plays one of three background clips on the attached AudioSource, chosen by BGMType (Scene maps
 * to the selectRoad clip), and stops it on request.
 */
using UnityEngine;

public class BGM : MonoBehaviour {
	
	public enum BGMType{
		HomePage, 
		Scene, 
		Moto, 
		};
	
	public AudioClip homePage;
	public AudioClip selectMoto;
	public AudioClip selectRoad;

	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayBGM(BGMType type){
		// When Common.isSound is off, the clip is neither swapped nor started.
		if(Common.isSound){
			switch(type){
		
			case BGMType.HomePage:
				audio.clip = homePage;
				break;
			
			case BGMType.Scene:
				audio.clip = selectRoad;
				break;
	
			case BGMType.Moto:
				audio.clip = selectMoto;
				break;
			}
			
			audio.Play();
		}
	}
	
	public void StopBGM(){
		audio.Stop();
	}
}
