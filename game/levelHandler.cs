/*
 * Configures a gameplay scene each time it is enabled, based on the level number stored under
 * "selectedLevel". It resets time scale and kill target, requests ads, then takes one branch per
 * level from 1 to 20 that sets values in Global (targetTime, targetKill, sometimes Path) and
 * HitCarControler.MaxTorque and activates that level's object group. Levels 11 to 20 also spawn
 * the car prefab chosen by Global.currentCar at a per-level point and give the Timer found on the
 * object tagged Player a time limit. It finishes by applying the stored music setting and choosing
 * which banner to show.
 */
using UnityEngine;

public class levelHandler : MonoBehaviour {

public GameObject Player;
public Transform PlyerGenPos;
public Transform PlayerPosition2;
public Transform PlayerPosition3;
public Transform PlayerPosition4;
public Transform PlayerPosition5;
public Transform PlayerPosition6;
public Transform PlayerPosition7;
public Transform PlayerPosition8;
public Transform PlayerPosition9;
public Transform PlayerPosition10;
public Transform PlayerPosition11;
public Transform PlayerPosition12;
public Transform PlayerPosition13;
public Transform PlayerPosition14;
public Transform PlayerPosition15;
public Transform PlayerPosition16;
public Transform PlayerPosition17;
public Transform PlayerPosition18;
public Transform PlayerPosition19;
public Transform PlayerPosition20;
public Transform PlayerPosition21;
/// <summary>
/// One group per level, activated when that level is selected; a null array is skipped by the
/// checks in OnEnable, but an assigned array must not hold null elements, since SetActive is called
/// on each.
/// </summary>
public GameObject[] ObjectsShowInLevel1;
public GameObject[] ObjectsShowInLevel2;
public GameObject[] ObjectsShowInLevel3;
public GameObject[] ObjectsShowInLevel4;
public GameObject[] ObjectsShowInLevel5;
public GameObject[] ObjectsShowInLevel6;
public GameObject[] ObjectsShowInLevel7;
public GameObject[] ObjectsShowInLevel8;
public GameObject[] ObjectsShowInLevel9;
public GameObject[] ObjectsShowInLevel10;
public GameObject[] ObjectsShowInLevel11;
public GameObject[] ObjectsShowInLevel12;
public GameObject[] ObjectsShowInLevel13;
public GameObject[] ObjectsShowInLevel14;
public GameObject[] ObjectsShowInLevel15;
public GameObject[] ObjectsShowInLevel16;
public GameObject[] ObjectsShowInLevel17;
public GameObject[] ObjectsShowInLevel18;
public GameObject[] ObjectsShowInLevel19;
public GameObject[] ObjectsShowInLevel20;
public GameObject[] ObjectsShowInLevel21;
public Transform path1;
public Transform path2;
public RuntimeAnimatorController[] AnimControllerList;
/// <summary>
/// Car prefabs indexed by Global.currentCar; levels 11 to 20 need an entry at that index or the
/// Instantiate call throws.
/// </summary>
public GameObject[] objectToGenrate;
/// <summary>
/// Copied from Global.currentCar in OnEnable; it must be between 0 and objectToGenrate.Length minus
/// 1 for levels 11 to 20.
/// </summary>
private int index;
/// <summary>
/// For levels 11 to 20 OnEnable overwrites this with the Timer found on the object tagged Player.
/// </summary>
public Timer timer;
 public GameObject GameOn;
private GameObject currnetMenus;
public Transform parentObject;
public string playerTag = "Player";
/// <summary>
/// OnEnable overwrites this from stored prefs, whose default is also 1.
/// </summary>
private int selectedLevel = 1;
public GameObject healtbar;
public GameObject dirWheel;
public GameObject speedPadal;
public GameObject breakPadal;
private Animator animator;
private bool isFirstTimeUpdate;
public StartAppAds startAppAds;



    #region Unity lifecycle
    /// <summary>
    /// Runs on every enable, so re-enabling reapplies the whole level setup and spawns another car
    /// for levels 11 to 20.
    /// </summary>
    private void OnEnable()
    {
        // Reset first, so a stored level outside 1 to 20 keeps a kill target of 0.
        Global.targetKill = 0;
        Time.timeScale = 1;
        // Physics step follows the time scale: at timeScale 1 it is 0.02 s, which is 50 steps per
        // second.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
  
        Global.ismainMenu=false;
        // Ads are requested before the level setup; BannerAd at the end of this method then reads
        // the banner's state.
        startAppAds.loadAd();
        GoogleMobileAdsScript.RequestInterstitial();
        GoogleMobileAdsScript.RequestBanner();
        // Keeps the device screen from dimming or locking during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Stored values are read through SecurePlayerPrefs with Global.PASSWORD; when nothing is
        // stored, the default "1" selects level 1.
        selectedLevel = SecurePlayerPrefs.GetInt("selectedLevel","1",Global.PASSWORD);
        index = Global.currentCar;
        print(index);
   

        if (healtbar)
            healtbar.SetActive(true);
        // Timer is off unless a later branch turns it on; for levels 11 to 20 that happens only
        // when the player object carries a Timer.
        Global.useTimer = false;
        if (selectedLevel == 1)
        {
            // In levels 1 to 10 torque rises (6, 7, 8, then 10 for levels 4 and 5 and 12 for
            // levels 6 to 10) while targetTime falls from 23 to 9 by level 5, then stays between
            // 10 and 13; none of these branches spawns a car.
            HitCarControler.MaxTorque = 6;
            Global.targetTime = 23;
            if (ObjectsShowInLevel1 != null)
                foreach (var obj in ObjectsShowInLevel1)
                    obj.SetActive(true);
            Global.targetKill = 1;
        }
        else if (selectedLevel == 2)
        {
            if (ObjectsShowInLevel2!=null)
            foreach (var obj in ObjectsShowInLevel2)
                    obj.SetActive(false);
            Global.targetTime = 20;
            HitCarControler.MaxTorque = 7;
            if (ObjectsShowInLevel2 != null)
                foreach (var obj in ObjectsShowInLevel2)
                    obj.SetActive(true);
            Global.targetKill = 1;
        }
        else if (selectedLevel == 3)
        {
            HitCarControler.MaxTorque = 8;
          
            Global.targetTime = 17;
            // Only level 3 assigns Global.Path; every other level leaves whatever value it already
            // held.
            Global.Path = path2;
        
            if (ObjectsShowInLevel3 != null)
                foreach (var obj in ObjectsShowInLevel3)
                    obj.SetActive(false);

            if (ObjectsShowInLevel3 != null)
            {
                foreach (var obj in ObjectsShowInLevel3)
                    obj.SetActive(true);
                    // Set inside the null check, so with no level 3 group assigned the kill target
                    // stays at the 0 from the reset.
                    Global.targetKill = 2;

            }
        }
        else if (selectedLevel == 4)
        {
            Global.targetTime = 13;

            if (ObjectsShowInLevel4 != null)
                foreach (var obj in ObjectsShowInLevel4)
                    obj.SetActive(true);
            HitCarControler.MaxTorque = 10;
            // Only level 4 touches Player, clearing its rotation to identity.
            Player.transform.rotation = Quaternion.identity;
            Global.targetKill = 1;
        }
        else if (selectedLevel == 5)
        {
            Global.targetTime = 9;
            HitCarControler.MaxTorque = 10;
            if (ObjectsShowInLevel5 != null)
                foreach (var obj in ObjectsShowInLevel4)
                    obj.SetActive(false);
           
           
            if (ObjectsShowInLevel5 != null)
                foreach (var obj in ObjectsShowInLevel5)
                    obj.SetActive(true);
            Global.targetKill = 3;
        }
        else if (selectedLevel == 6)
        {
            Global.targetTime = 11;
            HitCarControler.MaxTorque = 12;
            if (ObjectsShowInLevel6 != null)
                foreach (var obj in ObjectsShowInLevel5)
                    obj.SetActive(false);


            if (ObjectsShowInLevel6 != null)
                foreach (var obj in ObjectsShowInLevel6)
                    obj.SetActive(true);
            Global.targetKill = 1;
        }
        else if (selectedLevel == 7)
        {
            Global.targetTime = 10;
            HitCarControler.MaxTorque = 12;
            if (ObjectsShowInLevel7 != null)
                foreach (var obj in ObjectsShowInLevel7)
                    obj.SetActive(false);


            if (ObjectsShowInLevel7 != null)
                foreach (var obj in ObjectsShowInLevel7)
                    obj.SetActive(true);
            Global.targetKill = 2;
        }

        else if (selectedLevel == 8)
        {
            Global.targetTime = 13;
            HitCarControler.MaxTorque = 12;
            if (ObjectsShowInLevel8 != null)
                foreach (var obj in ObjectsShowInLevel8)
                    obj.SetActive(false);


            if (ObjectsShowInLevel8 != null)
                foreach (var obj in ObjectsShowInLevel8)
                    obj.SetActive(true);
            Global.targetKill = 1;
        }
        else if (selectedLevel == 9)
        {
            Global.targetTime = 13;
            HitCarControler.MaxTorque = 12;

            if (ObjectsShowInLevel9 != null)
                foreach (var obj in ObjectsShowInLevel9)
                    obj.SetActive(true);
            Global.targetKill = 1;
        }

        else if (selectedLevel == 10)
        {
            Global.targetTime = 13;
            HitCarControler.MaxTorque = 12;

            if (ObjectsShowInLevel10 != null)
                foreach (var obj in ObjectsShowInLevel10)
                    obj.SetActive(true);
            Global.targetKill = 2;
        }

        else if (selectedLevel == 11)
        {
            if (ObjectsShowInLevel11 != null)
                foreach (var obj in ObjectsShowInLevel11)
                    obj.SetActive(true);

            // Each level from 11 to 20 spawns objectToGenrate[index] at its own PlayerPositionN
            // with its own yaw, here 90 degrees.
            Instantiate(objectToGenrate[index], PlayerPosition11.transform.position, Quaternion.Euler(0, 90, 0));
            // Looks up after the spawn so the new car can be found; when the found object has no
            // Timer, GetComponent returns null and the block below is skipped, leaving the timer
            // off.
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if(timer != null)
            {
            Global.useTimer = true;
            // The limit is 120 for most of levels 11 to 20; level 15 uses 70 and levels 17 and 18
            // use 80.
            timer.targetTime = 120;
            }
            // Kill targets across levels 11 to 20 run 11, 11, 3, 9, 9, 8, 9, 8, 8, 5.
            Global.targetKill = 11;
        }

        else if (selectedLevel == 12)
        {
            if (ObjectsShowInLevel12 != null)
                foreach (var obj in ObjectsShowInLevel12)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition12.transform.position, Quaternion.Euler(0, 40, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 11;
        }

        else if (selectedLevel == 13)
        {
            if (ObjectsShowInLevel13 != null)
                foreach (var obj in ObjectsShowInLevel13)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition13.transform.position, Quaternion.Euler(0, 100, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 3;
        }

        else if (selectedLevel == 14)
        {
            if (ObjectsShowInLevel14 != null)
                foreach (var obj in ObjectsShowInLevel14)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition14.transform.position, Quaternion.Euler(0, 20, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 9;
        }

        else if (selectedLevel == 15)
        {
            if (ObjectsShowInLevel15 != null)
                foreach (var obj in ObjectsShowInLevel15)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition15.transform.position, Quaternion.Euler(0, 80, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 70;
            }
            Global.targetKill = 9;
        }

        else if (selectedLevel == 16)
        {
            if (ObjectsShowInLevel16 != null)
                foreach (var obj in ObjectsShowInLevel16)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition16.transform.position, Quaternion.Euler(0, 180, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 8;
        }

        else if (selectedLevel == 17)
        {
            if (ObjectsShowInLevel17 != null)
                foreach (var obj in ObjectsShowInLevel17)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition17.transform.position, Quaternion.Euler(0, 150, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 80;
            }
            Global.targetKill = 9;
        }

        else if (selectedLevel == 18)
        {
            if (ObjectsShowInLevel18 != null)
                foreach (var obj in ObjectsShowInLevel18)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition18.transform.position, Quaternion.Euler(0, 90, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 80;
            }
            Global.targetKill = 8;
        }

        else if (selectedLevel == 19)
        {
            if (ObjectsShowInLevel19 != null)
                foreach (var obj in ObjectsShowInLevel19)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition19.transform.position, Quaternion.Euler(0, 70, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 8;
        }

        else if (selectedLevel == 20)
        {
            if (ObjectsShowInLevel20 != null)
                foreach (var obj in ObjectsShowInLevel20)
                    obj.SetActive(true);

            Instantiate(objectToGenrate[index], PlayerPosition20.transform.position, Quaternion.Euler(0, 40, 0));
            timer = GameObject.FindWithTag("Player").GetComponent<Timer>();

            if (timer != null)
            {
                Global.useTimer = true;
                timer.targetTime = 120;
            }
            Global.targetKill = 5;
        }

        // Only the exact stored string "False" mutes; any other value, including the default
        // "True", sets full volume, and AudioListener.volume scales all audio in the game.
        if (SecurePlayerPrefs.GetString("MusicOn", "True",Global.PASSWORD) == "False")
        {
            AudioListener.volume = 0;
        }
        else
        {
            AudioListener.volume = 1;
        }


        // Called last, after the ad requests at the top of this method.
        BannerAd(); 
    }

    /// <summary>
    /// Shows bannerView when it reports isLoaded and startAppAds is not showing a banner.
    /// Otherwise, if bannerView does not report isShowingBanner, startAppAds.addBanner is called;
    /// for example, a loaded banner while startAppAds is already showing falls to that second
    /// check. When both checks fail, nothing changes.
    /// </summary>
    private void BannerAd()
    {
        if (GoogleMobileAdsScript.bannerView.isLoaded && !startAppAds.isShowingBanner)
        {
            GoogleMobileAdsScript.bannerView.Show();
        }
        else if (!GoogleMobileAdsScript.bannerView.isShowingBanner)
        {
            startAppAds.addBanner();
        }

    }

    #endregion

}
