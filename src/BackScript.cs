/*
 * Handles the hardware back key, which Unity reports as Escape, on the menu scene. Start looks up
 * scene objects by name once. Update then checks the key every frame: it closes the menu panel if
 * that is open, otherwise the experience popup, and quits the app only when neither is open. It
 * finds the same objects by name that ClickScript uses, so the popup branch turns back on every
 * panel ClickScript's MoreGoosebumpsButton branch turns off.
 */
using UnityEngine;

public class BackScript : MonoBehaviour
{
	GameObject wire;
	GameObject trailer;
	GameObject trailerButton;
	GameObject theWalkImage;
	GameObject ownText;
    GameObject circleButton;
    GameObject vrButton;
    GameObject ownButton;
    GameObject getHeadsetButton;
    GameObject lastMenuPlayed;
	GameObject menuPanel;
	GameObject menuButton;
	GameObject backButton;
    GameObject officialSiteButton;
    GameObject helpButton;
    GameObject supportLinkButton;
    GameObject getTheWalkButton;
    GameObject circlePanel;
	GameObject vrPanel;
    GameObject trailerPanel;
    GameObject headsetPanel;
    GameObject blurayUnderline;
    GameObject blurayUnderlineiPad;
    GameObject blurayMenuButton;
    GameObject blurayMenuButtonDivider;
    GameObject experiencePanel;
    GameObject experienceIPadLayout;
    GameObject theWalkButton;
    GameObject moreGoosebumpsButton;
    GameObject ownBackgroundBar;
	GameObject normalLayout;
	GameObject iPadLayout;

	GameObject mainCamera;

	// Use this for initialization
	void Start ()
	{
		// GameObject.Find returns only active objects, so these lookups must run while the panels
		// are still active. ClickScript's hideMenu hides them only at the end of the first frame,
		// after the Start calls of that frame.
		menuPanel = GameObject.Find("MenuPanel");
        experiencePanel = GameObject.Find("ExperiencePopupGroup");
        experienceIPadLayout = GameObject.Find("ExperiencePopupGroupiPad");
		
		trailer = GameObject.Find ("TrailerPlane");
		trailerButton = GameObject.Find("TrailerButton");
		
		wire = GameObject.Find("WirePlane");
		theWalkImage = GameObject.Find("TheWalkImage");
		ownText = GameObject.Find("OwnText");
        
        circleButton = GameObject.Find("360Button");
        vrButton = GameObject.Find("VRButton");
        ownButton = GameObject.Find("OwnButton");
        getHeadsetButton = GameObject.Find("GetHeadsetButton");
			
		menuButton = GameObject.Find("MenuButton");
		backButton = GameObject.Find("BackButton");
        officialSiteButton = GameObject.Find("OfficialSiteButton");
        helpButton = GameObject.Find("HelpButton");
        supportLinkButton = GameObject.Find("SupportLinkButton");
        getTheWalkButton = GameObject.Find("GetTheWalkButton");
		circlePanel = GameObject.Find("360ButtonPanel");
		vrPanel = GameObject.Find("VRButtonPanel");
        trailerPanel = GameObject.Find("TrailerPanel");
        headsetPanel = GameObject.Find("HeadsetPanel");
		normalLayout = GameObject.Find("normalLayout");
		iPadLayout = GameObject.Find("iPadLayout");
        blurayUnderline = GameObject.Find("BlurayUnderline");
        blurayUnderlineiPad = GameObject.Find("BlurayUnderlineiPad");
        blurayMenuButton = GameObject.Find("BlurayMenuButton");
        blurayMenuButtonDivider = GameObject.Find("BlurayDivider");
        theWalkButton = GameObject.Find("TheWalkButton");
        moreGoosebumpsButton = GameObject.Find("MoreGoosebumpsButton");
        ownBackgroundBar = GameObject.Find("OwnBackgroundBar");
		
		// Returning from landscape scenes lands here, so portrait is forced again on load.
		Screen.orientation = ScreenOrientation.Portrait;
	}
		
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
            // The order matters: the menu panel closes first, then the phone or tablet experience
            // popup. The key quits the app only when none is open.
            if (menuPanel.activeSelf)
            {
                menuPanel.SetActive(false);
                menuButton.SetActive(true);
            }
            else if (experiencePanel.activeSelf || experienceIPadLayout.activeSelf)
            {
                // Both popup variants are turned off whichever one was open, because deactivating
                // an already inactive object has no effect.
                experiencePanel.SetActive(false);
                experienceIPadLayout.SetActive(false);
                theWalkButton.SetActive(true);
                moreGoosebumpsButton.SetActive(true);
                ownBackgroundBar.SetActive(true);
                circlePanel.SetActive(true);
                // vrPanel is turned on in every case here. On tablets ClickScript never hid it, so
                // this changes nothing there.
                vrPanel.SetActive(true);
                trailerPanel.SetActive(true);
                headsetPanel.SetActive(true);
            }
            else
            {
                // The app exits only when no panel or popup was open to close. In the editor this
                // call has no effect.
                Application.Quit();
            }
		}
	}
}
