/*
 * Plays this object's sound on its first collision with clearCoin if the world speaker is on;
 * soundFlg then silences every later hit, even when muted.
 */
using UnityEngine;

public class ClearCoinController : MonoBehaviour {

	private SpeakerController speakerController;

	private bool soundFlg = true;

	void Start () {
	
		speakerController = GameObject.Find("world").GetComponent<SpeakerController>();
	
	}

	void OnCollisionEnter(Collision collision){
	
		if(collision.gameObject.name == "clearCoin") {
		
			if(this.soundFlg) {
			
				if(speakerController.isSpeakerActive()) {
				
					audio.Play();
				
				}

				soundFlg = false;

			}	
		
		}

	}
	
}
