using UnityEngine;

/// <summary>
/// The player's car; geri is the reverse gear, switched by the vites button.
/// </summary>
public class jCar : MonoBehaviour {
	public bool geri;
}
