/*
 * Trigger volume that reports lap progress, success or game over through Global flags when the
 * player or an enemy-tagged collider enters, and can swap object visibility on entry. A counter
 * publishes its lap target at Start and sets success once the player's entries reach it. A finish
 * trigger sets success for the player and game over for an enemy.
 */
using UnityEngine;

public class GameSucess : MonoBehaviour {

	/// <summary>
	/// Stops further handling once the lap target is met or an enemy has been handled.
	/// </summary>
	bool isTriger;
	public bool isCounter;
	public int lap;
	
	int lapcount;
    public bool isSucess;
	public bool colliderControl;
	public GameObject[] ObjectsShow;
	public GameObject[] ObjectsHide;
    public string playerTag = "Player";
	public string enemyTag="AI";

	
	// Use this for initialization
	void Start () {
		// Only a counter trigger writes its lap value into Global.targetLap.
		if (isCounter)
			Global.targetLap = lap;
	
	}

	
	void OnTriggerEnter(Collider other)
	{
		
		if(!isTriger && other.gameObject.tag.Equals(playerTag) ) {
			
			
			// A finish trigger does not latch for the player, so each entry sets success again.
			if (isSucess) {
					Global.isSuccess = true;
			}else if (isCounter)
			{				
				// For example, with lap 3 the third player entry stores totalLap 3 and latches
				// success.
				lapcount++;
				Global.totalLap = lapcount;
				print(lapcount);
				if( Global.totalLap>=Global.targetLap  ){
					
					isTriger = true;
					Global.isSuccess = true;
				}
				
			}
			if (colliderControl) {
				print ("objecShow");
				if (ObjectsShow != null) {
					print ("show");
					foreach (GameObject item in ObjectsShow) {
						item.SetActive (true);
					}
				}
				if (ObjectsHide != null) {
					print ("hide");
					foreach (GameObject item in ObjectsHide) {
						item.SetActive (false);
					}
				}
			}
        }	else if (!isTriger && other.gameObject.tag.Equals(enemyTag) ) {
            


            if (colliderControl)
            {
                print("objecShow");
				isTriger =true;
                if (ObjectsShow !=null)
                {
                    print("show");
                    foreach (GameObject item in ObjectsShow)
                    {
                        item.SetActive(true);
                    }
                }
                if (ObjectsHide != null)
                {
                    print("hide");
                    foreach (GameObject item in ObjectsHide)
                    {
                        item.SetActive(false);
                    }
                }
            }
			if (isSucess) {
				print("sucess");
				isTriger =true;
				Global.isGameOver=true;
			}

        }
    }
}
