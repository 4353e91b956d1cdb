/*
 * Decides whether the screen is tablet-sized: true when its diagonal, in inches, is at least
 * seven.
 */
using UnityEngine;

public class DeviceCheckScript : MonoBehaviour 
{
	public bool isTablet()
	{
		// The pixel diagonal divided by Screen.dpi gives inches. For example, 1536x2048 at 264 dpi
		// gives 2560 / 264 ≈ 9.7, so the screen counts as a tablet. A dpi of 0 gives infinity,
		// which also counts as a tablet.
		float screenDiag = Mathf.Sqrt(Screen.width * Screen.width + Screen.height * Screen.height);
		screenDiag /= Screen.dpi;
		if (screenDiag >= 7.0f) {
			return true;
		} else {
			return false;
		}
	}
}
