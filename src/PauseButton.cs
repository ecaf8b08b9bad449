using UnityEngine;

/// <summary>
/// This component carries no logic; both Unity callbacks are empty.
/// </summary>
public class PauseButton : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
