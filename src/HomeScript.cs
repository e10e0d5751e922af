/*
 * On press, plays a click, stops tile spawning, destroys the tiles, saves the board and shows the
 * "Title" scene.
 */
using UnityEngine;

public class HomeScript : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;
	void Start () {
	
	}
	void Update () {
	
	}
	void OnMouseDown() {
		AM.Play("Click");
		FindObjectOfType<GameManager>().IsStart = false;
		FindObjectOfType<GameManager>().DestoryCube();
		// Save can still read the tile types because Unity's Destroy takes effect only after the
		// current frame's update.
		FindObjectOfType<GameManager>().Save();
		SM.ShowSence("Title");
	}
}
