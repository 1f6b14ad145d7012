/*
 * Shows the chosen level on enable, writes the current speed every frame, and switches from the
 * alert panel and arrow to the fire panel once Global.attckOncar turns true.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissonObjective : MonoBehaviour
{

    int selectedLevel;
    public Text curentSpeed; 
    public Text lapText;
    public Text labCounterText;
    public GameObject alertPanel;
    GameObject ArowSign1;
    public GameObject FireTextPanel;
    bool isRun;
    bool fireTimeRun;


    void OnEnable()
    {
        ArowSign1 = GameObject.FindGameObjectWithTag("Arow");
        selectedLevel = SecurePlayerPrefs.GetInt("selectedLevel", "1", Global.PASSWORD);
        lapText.text = "LEVEL";
        labCounterText.text = "" + selectedLevel;
    }

    void Update()
    {

        // While the flag is false, the alert and the cached arrow are re-shown every frame.
        if (!Global.attckOncar)
        {
            alertPanel.SetActive(true);
            if (ArowSign1 != null)
            {
                ArowSign1.SetActive(true);
            }
        }

        if (Global.attckOncar && !isRun)
        {


            // Latches so the switch to the fire panel runs only on the first frame the flag is
            // seen true.
            isRun = true;

            FireTextPanel.SetActive(true);


            alertPanel.SetActive(false);
            GameObject arow = GameObject.FindGameObjectWithTag("Arow");
            if (arow != null)
            {
                arow.SetActive(false);
            }
        }

        curentSpeed.text = "" + Global.curntSpeed;
    }
}
