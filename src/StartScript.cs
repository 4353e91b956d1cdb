/*
 * A gaze-to-start countdown. While the pointer stays on this object, Update adds up elapsed time
 * and counts the StartText label down through 3, 2 and 1. Past three seconds it fades out and
 * loads vr-scene. Moving the pointer off resets the timer and label, and the Cardboard back event
 * fades to menu-scene in portrait.
 */
using UnityEngine;
using System.Collections;

public class StartScript : MonoBehaviour
{
	bool mIsPointedAt = false;	
	float mTimeElapsed = 0.0f;

	GameObject cardboardMain;

    // Use this for initialization
	public void Start ()
	{
        mTimeElapsed = 0;
		cardboardMain = GameObject.Find ("CardboardMain");	
		cardboardMain.GetComponent<Cardboard>().OnBackButton += onBack;
	}

    // Update is called once per frame
	void Update ()
	{
        if (mIsPointedAt)
		{
            // The largest threshold is tested first, so only one branch applies per frame. For
            // example, at 1.5 s the label reads 2 and at 2.5 s it reads 1. The first frame past
            // 3.0 s starts the load.
            mTimeElapsed += Time.deltaTime;
            if (mTimeElapsed > 3.0f)
            {
                StartCoroutine(startVideo());
                // Stops the count, so the fade and the load start only once.
                mIsPointedAt = false;
            }
            else if (mTimeElapsed > 2.0f)
            {
                GameObject.Find("StartText").GetComponent<TextMesh>().text = "1";
            }
            else if (mTimeElapsed > 1.0f)
            {
                GameObject.Find("StartText").GetComponent<TextMesh>().text = "2";
            }
        }
	}

	public void onBack()
	{
		StartCoroutine(goToMainMenu());
	}
    public void onPointerEnter()
    {
        mIsPointedAt = true;
		// The label shows 3 straight away, and Update replaces it only after one second.
		GameObject.Find("StartText").GetComponent<TextMesh>().text = "3";
    }

    public void onPointerExit()
    {
        mIsPointedAt = false;
        GameObject.Find("StartText").GetComponent<TextMesh>().text = "Continue";
        // The timer is reset only here and in Start, so leaving and re-entering restarts the full
        // three seconds.
        mTimeElapsed = 0.0f;
    }

    private IEnumerator startVideo()
    {
        // FadingScript is read from this same object, not from the main camera as in the other
        // scripts.
        float fadeTime = gameObject.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        UnityEngine.SceneManagement.SceneManager.LoadScene("vr-scene");
    }

	private IEnumerator goToMainMenu()
	{
		float fadeTime = gameObject.GetComponent<FadingScript>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
	    Screen.orientation = ScreenOrientation.Portrait;
        UnityEngine.SceneManagement.SceneManager.LoadScene("menu-scene");
	}
}
