/*
 * Switches between the Title, Main and Ending screens by toggling whether each object is active.
 * Awake sets up the prefixed preference store before showing Title. Each frame it copies
 * GameManager's score text into Score, and on Escape it saves and quits.
 */
using UnityEngine;

public class SenceManager : MonoBehaviour {
    public GameObject Title, Main, Ending;
    public int Score;
    Vector3 SencePos = new Vector3(0f, 0f, 0f);
	void Awake () {
        SSWPrefs.Init("12345");
        ShowSence("Title");
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Main.GetComponent<GameManager>().Save();
            Application.Quit();
        }
        // int.Parse throws if the score text is not a whole number, so that text must stay
        // numeric.
        Score = int.Parse(Main.GetComponent<GameManager>().Score.text);
	}
    void Quit()
    {
        EasySDK.CallExit();
    }
    public void ShowSence(string sname)
    {
        
        switch (sname)
        {

            case "Title":
                Debug.Log("Title");
                Title.SetActive(true);
                Main.SetActive(false);
                Ending.SetActive(false);
                break;
            case "Main":
                Title.SetActive(false);
                // Turning Main off before on makes its OnDisable and OnEnable run again, even when
                // it was already active.
                Main.SetActive(false);
                Main.SetActive(true);
                Ending.SetActive(false);
                break;

            case "Ending":
                // Ending appears one second later through ShowEnding, invoked by name, and Main
                // stays visible beneath it.
                Invoke("ShowEnding", 1f);
                break;
        }
    }
    void ShowEnding()
    {
        Title.SetActive(false);
        Main.SetActive(true);
        Ending.SetActive(true);
    }
    public void BreathLight(tk2dSprite Light, Color32 Off, Color32 On)
    {
        Debug.Log("BreathLight");
        // A light at Off is set to On and tweened, a light at On fades to Off, and any other color
        // snaps straight to On.
        if(Light.color == Off)
        {
            Debug.Log("On");
            Light.color = On;
            iTween.ColorTo(Light.gameObject, On, 0.5f);
        }
        else if (Light.color == On)
        {
            Debug.Log("Off");
            iTween.ColorTo(Light.gameObject, iTween.Hash("NamedColorValue", Light.color, "color", Off, "time", 0.5f));
        }
        else
        {
            Debug.Log("On");
            Light.color = On;
        }
    }
}
