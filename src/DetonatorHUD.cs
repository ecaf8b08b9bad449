using UnityEngine;

/// <summary>
/// The HUD spot beside which the Detonator rests, taken from this object's position in Awake so
/// that the Detonator finds it in Start.
/// </summary>
public class DetonatorHUD : MonoBehaviour {
	public static Vector3 detonatorHUDposition;

	void Awake(){
		detonatorHUDposition = transform.position;
	}
}
