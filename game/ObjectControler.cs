/*
 * Lets the rock fall by enabling its gravity when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class ObjectControler : MonoBehaviour 
{
	public GameObject rock;
    public string playertag = "Player";
	
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == playertag)
        {
            rock.rigidbody.useGravity=true;
        }
    }
	void Update()
	{

		
	}
}
