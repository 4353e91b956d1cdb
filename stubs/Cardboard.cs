// Stand-in for the Cardboard headset SDK's main component: only its back button, which the host
// presses with PressBackButton.
using UnityEngine;

public class Cardboard : MonoBehaviour
{
	public enum BackButtonModes { Off, On }

	BackButtonModes mode = BackButtonModes.On;

	public event System.Action OnBackButton;

	public BackButtonModes BackButtonMode
	{
		get { return mode; }
		set
		{
			mode = value;
			Engine.Log("back button " + gameObject.name + " " + value);
		}
	}

	/// <summary>Host side: a tap on the headset's back button.</summary>
	public void PressBackButton()
	{
		if (mode != BackButtonModes.Off && OnBackButton != null) OnBackButton();
	}
}
