/*
 * Serves both instructions screens. Whether InstructionsContinueButton is found tells it which
 * screen it is on. Back, from Escape or the Cardboard back event, goes from the first screen to
 * menu-scene and from the second screen to the first. Start hides both in-scene back buttons and
 * forces landscape on phones. The return to the menu restores a portrait orientation chosen by the
 * tablet check.
 */
using UnityEngine;

public class InstructionsScript : MonoBehaviour
{
	GameObject instructionsButton;
    GameObject mainCamera;
    GameObject cardboardMain;
    GameObject instructionsBackButton;
    GameObject instructionsTwoBackButton;
    bool mIsTablet;

	// Use this for initialization
	void Start ()
	{
		instructionsBackButton = GameObject.Find("InstructionsBackButton");
		instructionsTwoBackButton = GameObject.Find("InstructionsTwoBackButton");
		instructionsButton = GameObject.Find("InstructionsContinueButton");
        mainCamera = GameObject.Find("Main Camera");
        cardboardMain = GameObject.Find("CardboardMain");

        if(mainCamera != null)
		{
		    mIsTablet = mainCamera.GetComponent<DeviceCheckScript>().isTablet();
		    // The back event is taken from the Cardboard component on the Main Camera, unlike the
		    // video scenes, which use CardboardMain.
		    mainCamera.GetComponent<Cardboard>().OnBackButton += onBack;
		}
		// mIsTablet is false when no Main Camera exists, so that case also gets landscape.
		if(mIsTablet == false)
		{
            Screen.orientation = ScreenOrientation.LandscapeLeft;
		}

        if(instructionsBackButton != null)
		{
            instructionsBackButton.SetActive(false);
        }
		if(instructionsTwoBackButton != null)
		{
            instructionsTwoBackButton.SetActive(false);
        }
        if(mainCamera != null)
		{
            mIsTablet = mainCamera.GetComponent<DeviceCheckScript>().isTablet();
        }
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// A found continue button marks the first screen, which backs out to the menu. Without
			// it, the second screen steps back to the first.
			if (instructionsButton != null)
			{
                StartCoroutine(goToMenuScene());
			}
			else
			{
                StartCoroutine(goToInstructionsScene());
			}
		}
	}

	public void onBack ()
	{
		if (instructionsButton != null)
		{
            StartCoroutine(goToMenuScene());
		}
		else
		{
            StartCoroutine(goToInstructionsScene());
		}
	}

    private System.Collections.IEnumerator goToMenuScene()
    {
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
		// Phones return to normal portrait and tablets to upside-down portrait.
		if(mIsTablet == false) 
		{
        	Screen.orientation = ScreenOrientation.Portrait;
		} 
		else 
		{
			Screen.orientation = ScreenOrientation.PortraitUpsideDown;
		}
        // The Cardboard back button is turned off just before the menu loads.
        mainCamera.GetComponent<Cardboard>().BackButtonMode = Cardboard.BackButtonModes.Off;
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu-scene");
    }

    private System.Collections.IEnumerator goToInstructionsScene()
    {
        float fadeTime = mainCamera.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("instructions-scene");
    }
}
