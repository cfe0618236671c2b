/*
 * Holds the sound on/off setting, read from PlayerPrefs key speakerActive in Awake with a missing
 * key treated as on, and written back by both setters; playAudio plays only when on.
 */
using UnityEngine;

public class SpeakerController : MonoBehaviour {

	public bool speakerFlg;

	void Awake () {

		if(PlayerPrefs.GetInt("speakerActive", 1) == 1) {
			speakerFlg = true;
		} else {
			speakerFlg = false;
		}

	}

	public bool isSpeakerActive () {
	
		return speakerFlg;
	
	}

	public void setSpeakerActive () {

		speakerFlg = true;
		PlayerPrefs.SetInt("speakerActive", 1);
	
	}

	public void setSpeakerNonActive () {

		speakerFlg = false;
		PlayerPrefs.SetInt("speakerActive", 0);

	}

	public void playAudio () {

		if(speakerFlg) {
			audio.Play();
		}
	
	}

}
