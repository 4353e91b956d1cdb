using UnityEngine;

/// <summary>
/// Covers the screen with black at the alpha it keeps. BeginFade(1) fades out to black, -1 back in,
/// and returns the fade's length so callers can wait for it before they load a scene.
/// </summary>
public class FadingScript : MonoBehaviour
{
	public float fadeTime = 1.0f;
	public Texture2D fadeTexture = Texture2D.blackTexture;

	float alpha = 0.0f;
	int fadeDir = -1;

	// Update is called once per frame
	void Update ()
	{
		alpha = Mathf.Clamp01(alpha + fadeDir * Time.deltaTime / fadeTime);
	}

	void OnGUI ()
	{
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
	}

	public float BeginFade (int direction)
	{
		fadeDir = direction;
		return fadeTime;
	}
}
