using UnityEngine;

/// <summary>
/// A walker: once enabled it walks its route point to point, and round again.
/// </summary>
public class PatrolBehavior : MonoBehaviour {
	public Transform[] walkPoints;
	public float speed = 1.5f;
	int current;

	void Update () {
		Transform point = walkPoints [current];
		transform.position = Vector3.MoveTowards (transform.position, point.position, speed * Time.deltaTime);
		if (Vector3.Distance (transform.position, point.position) < 0.01f)
			current = (current + 1) % walkPoints.Length;
	}
}
