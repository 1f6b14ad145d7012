using UnityEngine;

/// <summary>
/// The car's drive; levelHandler sets its torque for each level.
/// </summary>
public class HitCarControler : MonoBehaviour {
	public static float MaxTorque;
}
