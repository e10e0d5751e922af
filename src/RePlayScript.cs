using UnityEngine;

public class RePlayScript : MonoBehaviour {
    public SenceManager SM;
    public AudioManager AM;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnMouseDown()
    {
        // Progress is cleared before the cubes are destroyed and the Main screen is reactivated,
        // so the new round starts empty.
        FindObjectOfType<GameManager>().ClearInfo();
        AM.Play("Click");
        FindObjectOfType<GameManager>().DestoryCube();
        SM.ShowSence("Main");
    }

    void OnMouseUp()
    {

    }
}
