/*
 * Runs in a video scene and returns to menu-scene on any of four triggers: the Escape key, the
 * Cardboard back-button event, the end of the video, or a UI back click. Start wires up those
 * events and sets the orientation. Every trigger ends in goToMainScene, which fades out, stops the
 * video, removes the Cardboard subscription, turns its back button off and loads the menu in
 * portrait.
 */
using UnityEngine;
using System.Collections;

public class GameBackScript : MonoBehaviour {

	GameObject mainCamera;
	GameObject backButton;
	GameObject videoSurface;
	GameObject forwardAudio;
	GameObject rightAudio;
	GameObject backAudio;
	GameObject leftAudio;
	
	// Use this for initialization
	void Start () {
		mainCamera = GameObject.Find("Main Camera");
		backButton = GameObject.Find("BackButton");
		videoSurface = GameObject.Find("VideoSurface");
		forwardAudio = GameObject.Find("0DegreeAudio");
		rightAudio = GameObject.Find("90DegreeAudio");
		backAudio = GameObject.Find("180DegreeAudio");
		leftAudio = GameObject.Find("270DegreeAudio");

		GameObject cardboardMain = GameObject.Find("CardboardMain");
        // This subscription is paired with the -= in goToMainScene, which runs before the scene is
        // left.
        cardboardMain.GetComponent<Cardboard>().OnBackButton += onBack;
		
		if (videoSurface.GetComponent<MediaPlayerCtrl>() != null)
		{
			// Assigning OnEnd replaces any handler already set, unlike the += used for the back
			// button.
			videoSurface.GetComponent<MediaPlayerCtrl>().OnEnd = onVideoEnd;
		}

		// Without a DeviceCheckScript on this object, the orientation is left as the previous
		// scene set it.
		if(gameObject.GetComponent<DeviceCheckScript>() != null)
		{
			if(gameObject.GetComponent<DeviceCheckScript>().isTablet())
			{
				// On tablets, a device model containing this string gets LandscapeLeft and every
				// other tablet gets upside-down portrait. Phones always get LandscapeLeft.
				if(SystemInfo.deviceModel.Contains("SGP611")){
				Screen.orientation = ScreenOrientation.LandscapeLeft;	
				} else {
				Screen.orientation = ScreenOrientation.PortraitUpsideDown;
				}	
			} else {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape starts another fade and scene load each time it is pressed during the fade
			// delay.
			StartCoroutine(goToMainScene());
		} 
	}

	void onBack()
	{
		StartCoroutine(goToMainScene());
	}

	void onVideoEnd()
	{
		StartCoroutine(goToMainScene());
	}

	public void onBackClick()
	{
		StartCoroutine(goToMainScene());
	}

	private IEnumerator goToMainScene(){
		float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
		if (videoSurface != null) 
		{
			// The video is stopped only after the fade has finished, so playback continues under
			// the fade.
			videoSurface.GetComponent<MediaPlayerCtrl> ().Stop ();
		}
		GameObject cardboardMain = GameObject.Find("CardboardMain");
		cardboardMain.GetComponent<Cardboard>().OnBackButton -= onBack;
		cardboardMain.GetComponent<Cardboard>().BackButtonMode = Cardboard.BackButtonModes.Off;
		Screen.orientation = ScreenOrientation.Portrait;
		UnityEngine.SceneManagement.SceneManager.LoadScene("menu-scene");
	}
}
