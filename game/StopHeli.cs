/*
 * Starts gameplay either when the object tagged playerTag first enters this trigger or when
 * btnSkipClick is called. Both paths spawn the GameOn menu under parentObject, show the health
 * bar, spawn Player at PlyerGenPos, enable the global timer, set health to 100, hide the skip
 * button and pointHide, and destroy every object tagged "AI_Car". The trigger path also destroys
 * the entering object and saves "isfirstTime" as "false". Both paths clear isfirstTime, so the
 * setup runs at most once from the trigger, while the gravity change runs on every entry of the
 * tagged object.
 */
using UnityEngine;

public class StopHeli : MonoBehaviour {
public bool destroyObject=false;
public bool garvityOn=false;
 
public GameObject Player;
public Transform PlyerGenPos;
public RuntimeAnimatorController animCotroller;
private Animator animatre;
public string playerTag = "Player";
public float Angal_Y = 30;
private GameObject currnetMenus;
public GameObject GameOn;
 public GameObject healtbar;
 public GameObject parentObject;
 public ObjectShow ShowObj;
 private GameObject[] enemyCarList;
 private Timer timer;
 public GameObject pointHide;
 public GameObject btnSkip;
 public GameObject carEnemy;
 /// <summary>
 /// Cleared by both setup paths, so after either has run, later trigger entries spawn no further
 /// menu or player.
 /// </summary>
 private bool isfirstTime = true;
    void Start()
    {
        if(btnSkip!=null)
        btnSkip.SetActive(true);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == playerTag)
        {
            if (Player != null && isfirstTime)
            {
                currnetMenus = Instantiate(GameOn) as GameObject;
                // Passing false keeps the menu's local layout instead of preserving its world
                // position under the new parent.
                currnetMenus.transform.SetParent(parentObject.transform, false);
                if (healtbar != null)
                    healtbar.SetActive(true);

                // Only the yaw is set; with the default Angal_Y of 30 the player spawns turned 30
                // degrees about the vertical axis.
                Instantiate(Player, PlyerGenPos.transform.position, Quaternion.Euler(0, Angal_Y, 0));
                isfirstTime = false;
                SecurePlayerPrefs.SetString("isfirstTime", "false", Global.PASSWORD);
                // Runs after the Instantiate above, so a newly spawned object tagged Player exists
                // for the lookup.
                timer = GameObject.FindWithTag("Player").GetComponent<Timer>();
               
                Global.useTimer = true;
                Global.playerHealth = 100;
                btnSkip.SetActive(false);
                pointHide.SetActive(false);

                Destroy(other.gameObject);
                // All cars tagged AI_Car present in the scene at this moment are destroyed when
                // play begins.
                enemyCarList = GameObject.FindGameObjectsWithTag("AI_Car");
                foreach (var item in enemyCarList)
                {
                    Destroy(item);
                }

            }

            // Reached on every entry of the tagged object, not only the first, and reads the body
            // of the object that entered.
            Rigidbody PayerRiggbody = other.GetComponent<Rigidbody>();

            if (garvityOn)
            {
                PayerRiggbody.useGravity = true;
                // Linear drag of 4 damps the falling body's speed so it settles rather than
                // dropping freely.
                PayerRiggbody.drag = 4;

            }
        }

    }

    /// <summary>
    /// Same setup as the trigger path but without destroying the intro vehicle or saving
    /// "isfirstTime"; it also calls ShowObj when present.
    /// </summary>
    public void btnSkipClick()
    {
        btnSkip.SetActive(false);

        currnetMenus = Instantiate(GameOn) as GameObject;
        currnetMenus.transform.SetParent(parentObject.transform, false);
        if (healtbar != null)
            healtbar.SetActive(true);

        Instantiate(Player, PlyerGenPos.transform.position, Quaternion.Euler(0, Angal_Y, 0));
        isfirstTime = false;
        timer = GameObject.FindWithTag("Player").GetComponent<Timer>();
        Global.useTimer = true;
        Global.playerHealth = 100;

        enemyCarList = GameObject.FindGameObjectsWithTag("AI_Car");
        foreach (var item in enemyCarList)
        {
            Destroy(item);
        }
        pointHide.SetActive(false);

        if(ShowObj!=null)
        ShowObj.ShowObject();
    }
}
