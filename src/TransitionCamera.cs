using UnityEngine;

/// <summary>
/// Enabled by ApplicationManager while a scene change runs; GUI input is ignored meanwhile. It starts
/// disabled, so that Awake still registers it.
/// </summary>
public class TransitionCamera : MonoBehaviour {
	public static TransitionCamera instance;

	void Awake(){
		instance = this;
	}
}
