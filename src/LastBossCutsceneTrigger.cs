/*
 * When a collider tagged Player first enters the trigger, it tints the ambient light, activates
 * every listed object and plays the cutscene if one is set; Onetime blocks any repeat.
 */
using UnityEngine;
using CinemaDirector;

public class LastBossCutsceneTrigger : MonoBehaviour {

    public Cutscene CutsceneToPlay;
    public GameObject[] ObjectsToTurnOn;
    private int Onetime = 1;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider Col){
		if(Col.tag == "Player" && Onetime == 1){
			RenderSettings.ambientLight = new Color32(255,105,105,255);
			for(int i = 0; i < ObjectsToTurnOn.Length; i++)
	        {
	            ObjectsToTurnOn[i].SetActive(true);
	        }
			if(CutsceneToPlay != null){
				CutsceneToPlay.Play();
			}
	        // Clearing the flag makes every later entry do nothing.
	        Onetime = 0;
		}
	}
}
