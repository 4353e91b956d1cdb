/*
 * Drives on-screen controls for the MediaPlayerCtrl on the object named TrailerPlane. Start looks
 * up every control by name, then two coroutines hide the play button after the first frame and the
 * control panel after two seconds. onClick picks its action from the name of the GameObject this
 * script sits on. Pause and Play swap which of the two buttons is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class VideoControlsScript : MonoBehaviour {
	private GameObject pauseButton;
	private GameObject rewindButton;
	private GameObject fastForwardButton;
	private GameObject playButton;
	private GameObject trailerPlane;
	private GameObject controlPanel;
	private GameObject trailerButton;

	private bool buttonClicked;

	// Use this for initialization
	void Start () {

		// GameObject.Find returns only active objects, so each of these must be active when Start
		// runs or its field stays null.
		pauseButton = GameObject.Find ("PauseButton");
		rewindButton = GameObject.Find ("RewindButton");
		fastForwardButton = GameObject.Find ("FastForwardButton");
		playButton = GameObject.Find ("PlayButton");
		trailerPlane = GameObject.Find ("TrailerPlane");
		controlPanel = GameObject.Find ("ControlPanel");
		trailerButton = GameObject.Find ("TrailerButton");
		StartCoroutine (hidePlayButton ());
		StartCoroutine (hideControls ());
	}

	public void onClick () {
		
		int newPosition = 0;
		switch (gameObject.name) {
		case "PauseButton":

			trailerPlane.GetComponent<MediaPlayerCtrl> ().Pause ();
			pauseButton.SetActive (false);
			playButton.SetActive (true);
			buttonClicked = true;
			break;
		case "PlayButton":
			trailerPlane.GetComponent<MediaPlayerCtrl> ().Play ();
			pauseButton.SetActive (true);
			playButton.SetActive (false);
			buttonClicked = true;
			break;
		case "RewindButton":
			newPosition = trailerPlane.GetComponent<MediaPlayerCtrl> ().GetSeekPosition ();
			// Steps back 10000 units, clamped at 0: 25000 gives 15000 and 4000 gives 0.
			newPosition = newPosition - 10000 > 0 ? newPosition - 10000 : 0;
			trailerPlane.GetComponent<MediaPlayerCtrl> ().SeekTo (newPosition);
			break;
		case "FastForwardButton":
			newPosition = trailerPlane.GetComponent<MediaPlayerCtrl> ().GetSeekPosition ();
			// Steps forward 10000, capped at GetDuration: at 55000 of 60000 it seeks to 60000.
			newPosition = newPosition + 10000 > trailerPlane.GetComponent<MediaPlayerCtrl> ().GetDuration() ? trailerPlane.GetComponent<MediaPlayerCtrl> ().GetDuration () : newPosition + 10000;
			trailerPlane.GetComponent<MediaPlayerCtrl> ().SeekTo (newPosition);
			break;
		case "TrailerButton":
			// Tapping the trailer toggles the control panel's visibility.
			if (controlPanel.activeSelf) {
				hideControlPanel ();
			} else {
				showControlPanel ();
			}
			break;
		default:
			break;
	}

}
	IEnumerator hidePlayButton() {
		yield return new WaitForEndOfFrame ();
		playButton.SetActive (false);
	

	}
	IEnumerator hideControls() {
		// Hides the panel two seconds after Start, even if a tap has just shown it.
		yield return new WaitForSeconds (2);
		hideControlPanel ();
	}

	void hideControlPanel() {
		controlPanel.SetActive (false);
	}

	void showControlPanel() {
		controlPanel.SetActive (true);
	}
}
