using UnityEngine;

/// <summary>
/// One touch area of the screen, in GUI coordinates (y from the top; a touch counts y from the bottom).
/// It follows the finger that went down inside it: its press, its drag and its release.
/// </summary>
[System.Serializable]
public class TouchScreenVal {
	public Rect AreaTouch;
	public bool singleTouch;
	public Texture areaTexture;
	int fingerId = -1;
	int readFrame = -1;
	bool pressed, released;
	Vector2 drag, point;

	public TouchScreenVal () {
	}

	public TouchScreenVal (Rect area) {
		AreaTouch = area;
	}

	public void Initial () {
		fingerId = -1;
		readFrame = -1;
	}

	// Reads this frame's touches once, whichever of the methods below asks first.
	void Read () {
		if (readFrame == Time.frameCount)
			return;
		readFrame = Time.frameCount;
		pressed = released = false;
		drag = Vector2.zero;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch (i);
			Vector2 guiPoint = new Vector2 (touch.position.x, Screen.height - touch.position.y);
			if (fingerId < 0 && touch.phase == TouchPhase.Began && AreaTouch.Contains (guiPoint)) {
				fingerId = touch.fingerId;
				pressed = true;
			}
			if (touch.fingerId != fingerId)
				continue;
			point = guiPoint;
			if (touch.phase == TouchPhase.Moved && (!singleTouch || Input.touchCount == 1))
				drag = touch.deltaPosition;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				released = true;
				fingerId = -1;
			}
		}
	}

	/// <summary>How far the finger moved since the last frame; with inArea, only while it is still inside.</summary>
	public Vector2 OnDragDirection (bool inArea) {
		Read ();
		if (inArea && !AreaTouch.Contains (point))
			return Vector2.zero;
		return drag;
	}

	/// <summary>Where the finger is from the area's centre, -1 to 1 each way (y up), or normalized.</summary>
	public Vector2 OnTouchDirection (bool normalize) {
		Read ();
		if (fingerId < 0)
			return Vector2.zero;
		Vector2 dir = new Vector2 ((point.x - AreaTouch.x) / AreaTouch.width * 2 - 1, 1 - (point.y - AreaTouch.y) / AreaTouch.height * 2);
		float length = Mathf.Sqrt (dir.x * dir.x + dir.y * dir.y);
		return normalize && length > 0 ? dir * (1 / length) : dir;
	}

	public bool OnTouchPress () {
		Read ();
		return pressed;
	}

	public bool OnTouchRelease () {
		Read ();
		return released;
	}

	public void Draw () {
		GUI.DrawTexture (AreaTouch, areaTexture);
	}
}
