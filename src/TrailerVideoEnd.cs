/*
 * Plays the trailer in landscape. When the video ends, the Escape key is pressed or the Cardboard
 * back event fires, it starts skipToMainMenu, which fades out and returns to menu-scene in
 * portrait.
 */
using UnityEngine;
using System.Collections;

public class TrailerVideoEnd : MonoBehaviour {

	GameObject trailerPlane;
	GameObject trailerButton;
    GameObject mainCamera;

    // Use this for initialization
	void Start () {
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (gameObject.GetComponent<MediaPlayerCtrl>() != null)
		{
			gameObject.GetComponent<MediaPlayerCtrl>().OnEnd = onVideoEnd;
		}

		trailerPlane = GameObject.Find("TrailerPlane");
		trailerButton = GameObject.Find("TrailerButton");
        mainCamera = GameObject.Find("Main Camera");
        // The Cardboard back event reuses onVideoEnd, so every exit follows the same path.
        mainCamera.GetComponent<Cardboard>().OnBackButton += onVideoEnd;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
            StartCoroutine(skipToMainMenu());
		}
	}

	public void onVideoEnd()
	{
        StartCoroutine(skipToMainMenu());
	}

	private IEnumerator skipToMainMenu(){
        // Without a FadingScript on TrailerPlane, the coroutine ends at once and none of the three
        // exits leaves the scene.
        if (trailerPlane.GetComponent<FadingScript>() != null)
        {
            float fadeTime = trailerPlane.GetComponent<FadingScript>().BeginFade(1);
            yield return new WaitForSeconds(fadeTime);
			// Playback is stopped and the back button disabled only after the fade has run.
			trailerPlane.GetComponent<MediaPlayerCtrl>().Stop();
			mainCamera.GetComponent<Cardboard>().BackButtonMode = Cardboard.BackButtonModes.Off;
            Screen.orientation = ScreenOrientation.Portrait;
            UnityEngine.SceneManagement.SceneManager.LoadScene("menu-scene");
        }
	}
}
