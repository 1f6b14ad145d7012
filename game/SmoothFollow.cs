using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour {
/// <summary>
/// Approach speed in units per second; increaseSpeed adds 10 every 2 s, giving 20 at 2 s and 30 at
/// 4 s.
/// </summary>
private int speed = 10;
public Transform target;
public float distance = 10.0f;
public float height = 5.0f;
public float heightDamping = 2.0f;
public float rotationDamping = 3.0f;

private bool cameraReached  = false;

public virtual void Start () 
{
	target = GameObject.FindGameObjectWithTag("AI").GetComponent<Transform>();
	InvokeRepeating("increaseSpeed", 2 ,2f);
	
}

public virtual void LateUpdate () {
    // Early out if we don't have a target
    if (!target) return;
    
    // Calculate the current rotation angles
    float wantedRotationAngle = target.eulerAngles.y;
    float wantedHeight = target.position.y + height;
    
    float currentRotationAngle = transform.eulerAngles.y;
    float currentHeight = transform.position.y;
    
    // Damp the rotation around the y-axis
    currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
    
    // Damp the height
    currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
    
    // Convert the angle into a rotation
    Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
    
    // Set the position of the camera on the x-z plane to:
    // distance meters behind the target
    
	if(target == null)
		target = GameObject.FindGameObjectWithTag("AI").GetComponent<Transform>();
		
	// Latches: once within 30 units the camera switches to trailing and never goes back.
	if((Vector3.Distance(target.position , transform.position) < 30))
	{
		cameraReached = true;
	}
	
	if(cameraReached)
	{
		transform.position = target.position;
		// Behind the damped heading; at angle 0 and distance 10 that is target minus 10 on z.
		transform.position -= currentRotation * Vector3.forward * distance;
	}
	else
		transform.position = Vector3.MoveTowards(transform.position , target.position , Time.deltaTime*speed);
	
	
    // Set the height of the camera
    Vector3 position = transform.position;
    // Applied after both branches, so height is always the damped value.
    position.y = currentHeight;
    transform.position = position;
    
		// Always look at the target
	    transform.LookAt (target);
}

public virtual void increaseSpeed()
{
	speed += 10;
}
	
}
