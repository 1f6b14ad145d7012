/*
 * Draws a scaled on-screen button that toggles car.geri and swaps the button background between
 * the ileri and geri textures to match.
 */
using UnityEngine;

public class vites : MonoBehaviour {
 
    public Texture2D ileri;
    public Texture2D geri;
    public jCar car;
 
    public GUIStyle vitesstyle;
 
    // Use this for initialization
    void Start() {
        if (car.geri == false)
        {
            vitesstyle.normal.background = ileri;
        }
 
    }
 
 
    void OnGUI()
    {
        // GUI is laid out on a 480 by 320 virtual screen; on a 960 by 640 display every rect is
        // doubled, so the button stays near the right edge.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 320.0f, 1));
        if (GUI.Button(new Rect(400, 55, 50, 100), string.Empty, vitesstyle))
        {
            if (car.geri == false)
            {
				car.geri = true;
                vitesstyle.normal.background = geri;
            }
            else
            {
                car.geri = false;
                vitesstyle.normal.background = ileri;
            }
        }
    }
}
