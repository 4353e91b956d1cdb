/*
 * Drives the menu and instructions screens. One component sits on many buttons, and onClick
 * branches on the name of its own GameObject to open a link, show or hide panels, or fade out and
 * load another scene. Start caches scene objects by name and asks the main camera's
 * DeviceCheckScript whether the screen is tablet-sized. It then disables the layout for the other
 * form factor and schedules hideMenu for the end of the first frame. Each scene change runs in a
 * coroutine that waits the float returned by FadingScript.BeginFade before calling LoadScene.
 */
using UnityEngine;
using System.Collections;
using System;

public class ClickScript : MonoBehaviour {
	
	GameObject trailerButton;
	GameObject circleButton;
	GameObject vrButton;
	GameObject getHeadsetButton;
	GameObject menuButton;
	GameObject backButton;
    GameObject officialSiteButton;
    GameObject helpButton;
    GameObject supportLinkButton;
    GameObject getTheWalkButton;
    GameObject theWalkButton;
    GameObject moreGoosebumpsButton;
    GameObject shareButton;
    GameObject blurayMenuButton;
    GameObject experienceIPadBackground;
    GameObject experienceIPadCloseButton;
	GameObject menuPanel;
    GameObject circlePanel;
    GameObject vrPanel;
    GameObject trailerPanel;
    GameObject headsetPanel;
    GameObject experiencePanel;
    GameObject blurayMenuButtonDivider;
    GameObject ownBackgroundBar;
    Transform shareButtonTransform;
    GameObject experienceIPadLayout;
	GameObject normalLayout;
	GameObject iPadLayout;
    GameObject mainCamera;
    /// <summary>
    /// Placed into the share intent as subject and text when shareText runs.
    /// </summary>
    string subject = string.Empty;
    string body = string.Empty;
    /// <summary>
    /// Set once in Start from the screen diagonal. It stays false when no Main Camera is found, so
    /// such a scene uses the phone branches throughout onClick.
    /// </summary>
    bool mIsTablet;
	
	// Use this for initialization
	void Start () {
		menuPanel = GameObject.Find("MenuPanel");
        experiencePanel = GameObject.Find("ExperiencePopupGroup");
        circlePanel = GameObject.Find("360ButtonPanel");
        vrPanel = GameObject.Find("VRButtonPanel");
        trailerPanel = GameObject.Find("TrailerPanel");
        headsetPanel = GameObject.Find("HeadsetPanel");
        experienceIPadLayout = GameObject.Find("ExperiencePopupGroupiPad");
        experienceIPadBackground = GameObject.Find("ExperienceBackground");
        experienceIPadCloseButton = GameObject.Find("ExperienceCloseButtoniPad");

        // Hiding is deferred to the end of the frame so that other scripts' Start methods can
        // still find these objects. GameObject.Find skips inactive objects.
        if (menuPanel != null)
        {
            StartCoroutine(hideMenu());
        }
		
		trailerButton = GameObject.Find("TrailerButton");
		circleButton = GameObject.Find("360Button");
        vrButton = GameObject.Find("VRButton");
        getHeadsetButton = GameObject.Find("GetHeadsetButton");	
		menuButton = GameObject.Find("MenuButton");
		backButton = GameObject.Find("BackButton");
        officialSiteButton = GameObject.Find("OfficialSiteButton");
        helpButton = GameObject.Find("HelpButton");
        supportLinkButton = GameObject.Find("SupportLinkButton");
        getTheWalkButton = GameObject.Find("GetTheWalkButton");
		normalLayout = GameObject.Find("normalLayout");
		iPadLayout = GameObject.Find("iPadLayout");
        blurayMenuButton = GameObject.Find("BlurayMenuButton");
        blurayMenuButtonDivider = GameObject.Find("BlurayDivider");
        theWalkButton = GameObject.Find("TheWalkButton");
        moreGoosebumpsButton = GameObject.Find("MoreGoosebumpsButton");
        ownBackgroundBar = GameObject.Find("OwnBackgroundBar");
        shareButton = GameObject.Find("ShareMenuButton");
        if (shareButton != null)
        {
            shareButtonTransform = shareButton.GetComponent<RectTransform>().transform;
        }
		mainCamera = GameObject.Find("Main Camera");
		if(mainCamera != null)
		{
			mIsTablet = mainCamera.GetComponent<DeviceCheckScript>().isTablet();
		}
		
		// Only the layout for the detected form factor remains active: a phone drops iPadLayout
		// and a tablet drops normalLayout. If the layout to drop is missing, neither one is turned
		// off.
		if(iPadLayout != null && mIsTablet == false){
			iPadLayout.SetActive(false);
		} else if(normalLayout != null && mIsTablet == true) {
			normalLayout.SetActive(false);
		}
        if (shareButton != null)
        {
            // The share button starts hidden. It is hidden only after its transform has been read
            // above.
            shareButton.SetActive(false);
        }
	}

	public void onClick ()
	{
		// Each branch matches the exact GameObject name. Renaming a button in the scene therefore
		// makes its click fall through every branch and do nothing.
		if ((gameObject.name == "360Button") || (gameObject.name == "360ButtoniPad"))
		{
            StartCoroutine(goTo360Scene());
		}
		else if (gameObject.name == "VRButton")
		{
            StartCoroutine(goToInstructionsScene());
		}
		else if (gameObject.name == "InstructionsContinueButton")
		{
			StartCoroutine(goToInstructionsTwo());
		}
		else if (gameObject.name == "InstructionsTwoContinueButton")
		{
			StartCoroutine(goToVRScene());
		}
		else if ((gameObject.name == "GetHeadsetButton") || (gameObject.name == "GetHeadsetButtoniPad"))
		{
			// Opens an external checkout page in the system browser. Both phone and tablet
			// variants of the button share this branch.
			Application.OpenURL("https://mergevr.com/goggles-checkout/?apply_coupon=goosebumpsvr");
		}
		else if (gameObject.name == "MenuButton")
		{
			// The menu button hides itself while the panel is open. closeMenu and BackScript's
			// back key turn it on again.
			menuButton.SetActive(false);
			if (menuPanel != null)
			{
				menuPanel.SetActive(true);
			}
		}
        else if (gameObject.name == "OfficialSiteButton")
        {
            Application.OpenURL("http://official-site.example");
        }
        else if (gameObject.name == "SupportLinkButton")
        {
            Application.OpenURL("mailto:app_support@studio.example");
        }
        else if ((gameObject.name == "BlurayMainButton") || (gameObject.name == "BlurayMenuButton") || (gameObject.name == "BlurayMainButtoniPad"))
        {
            Application.OpenURL("http://short-link.example/bluray");
        }
        else if ((gameObject.name == "DigitalHDMainButton") || (gameObject.name == "DigitalHDMenuButton") || (gameObject.name == "DigitalHDMainButtoniPad"))
        {
            Application.OpenURL("http://short-link.example/digitalhd");
        }
        else if (gameObject.name == "ShareMenuButton")
        {
        }
		else if (gameObject.name == "MoreGoosebumpsButton")
		{
			// Phones get the compact popup. Tablets get the tablet layout, and its close button is
			// hidden unless the lowercased device model contains the literal checked here.
			// BackScript's back key closes either layout.
			if(mIsTablet == false) {
				experiencePanel.SetActive(true);
			} else {
				experienceIPadLayout.SetActive(true);
				if(!SystemInfo.deviceModel.ToLower().Contains("ipad")){
					experienceIPadCloseButton.SetActive(false);
				}
			}
			// The main-screen buttons and panels are hidden while the popup is shown. The close
			// branch below and BackScript turn the same set back on.
			theWalkButton.SetActive(false);
			moreGoosebumpsButton.SetActive(false);
			ownBackgroundBar.SetActive(false);
			circlePanel.SetActive(false);
			trailerPanel.SetActive(false);
			headsetPanel.SetActive(false);
			// On tablets vrPanel stays visible beside the popup. The close branch mirrors this by
			// restoring it only on phones.
			if(mIsTablet == false) {
				vrPanel.SetActive(false);
			}
		}
        else if (gameObject.name == "TheWalkButton")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.thewalk.vr&hl=en");
        }
        else if (gameObject.name == "SurviveButton")
        {
            Application.OpenURL("https://www.youtube.com/watch?v=gzIZVbDRtio&feature=youtu.be");
        }
        else if (gameObject.name == "GoosebumpsVRButton")
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.renrizo.goosebumps&hl=en");
        }
        else if ((gameObject.name == "ExperienceCloseButton") || (gameObject.name == "ExperienceCloseButtoniPad"))
        {
			// Only the popup matching mIsTablet is closed. The other one stays hidden, because
			// only that matching popup was opened.
			if(mIsTablet == false) {
				experiencePanel.SetActive(false);
			} else {
				experienceIPadLayout.SetActive(false);
			}

            theWalkButton.SetActive(true);
            moreGoosebumpsButton.SetActive(true);
            ownBackgroundBar.SetActive(true);
            circlePanel.SetActive(true);
            trailerPanel.SetActive(true);
            headsetPanel.SetActive(true);
			if(mIsTablet == false) {
				vrPanel.SetActive(true);
			}
        }
        else if (gameObject.name == "ExperiencePopupGroupiPad")
        {
        }
	}
	
	/// <summary>
	/// Builds an Android ACTION_SEND intent of type text/plain carrying subject and body, and
	/// starts it from Unity's current activity through the Java bridge. AndroidJavaClass relies on
	/// the Android runtime, so this works only in an Android player.
	/// </summary>
	public void shareText ()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		// setAction, setType and putExtra return the Intent itself, which is why each call names
		// an AndroidJavaObject result type.
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), body);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
	}

    private IEnumerator goToInstructionsTwo()
    {
        // The value BeginFade returns is waited on in seconds, so the scene loads only after that
        // delay. A missing Main Camera or FadingScript stops the coroutine before any load.
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("instructions-two-scene");
    }

    private IEnumerator goTo360Scene()
    {
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("360-scene");
    }

    private IEnumerator goToVRScene()
    {
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("vr-continue-scene");
    }

    private IEnumerator goToInstructionsScene()
    {
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("instructions-scene");
    }

	/// <summary>
	/// Reverses the MenuButton branch of onClick: the menu button comes back and the panel closes
	/// if it exists.
	/// </summary>
	public void closeMenu()
	{
		menuButton.SetActive(true);
		
		if (menuPanel != null)
		{
			menuPanel.SetActive(false);
		}
	}

	public void trailerClicked()
	{
	    StartCoroutine(goToTrailerScene());
	}

	private IEnumerator goToTrailerScene(){
		// Like the other scene changes, this one fades first and waits the returned time before
		// acting.
		float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
		// The screen rotates to landscape only after the fade, so the menu is not seen turning.
		// The trailer scene's own Start then sets LandscapeLeft.
		Screen.orientation = ScreenOrientation.Landscape;
		UnityEngine.SceneManagement.SceneManager.LoadScene("trailer-scene");
	}
	
	private IEnumerator hideMenu(){
		// Runs only when Start found menuPanel. Waiting for the end of the first frame lets every
		// Start lookup see these objects before all three are hidden.
		yield return new WaitForEndOfFrame();
		menuPanel.SetActive(false);
        experiencePanel.SetActive(false);
        experienceIPadLayout.SetActive(false);
	}
}
