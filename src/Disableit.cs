using UnityEngine;

/// <summary>
/// Disables the game object after a fixed delay.
/// </summary>
public class Disableit : MonoBehaviour
{
	public float Timedelay = 0.15f;

	/// <summary>
	/// The timer restarts on every enable, so pooled objects hide 0.15 s after each activation.
	/// </summary>
	void OnEnable () {
		// Trigger the timer.
		Invoke ("Disableobjnow", Timedelay);
	}
	
	// Disables the game object.
	void Disableobjnow () {
		gameObject.SetActive(false);
	}
}
