using UnityEngine;

public class MusicScript : MonoBehaviour {
	public AudioManager	 AM;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	/// <summary>
	/// Gives the music toggle its own sprite so the audio manager can show the on/off state.
	/// </summary>
	void OnMouseDown() {
		AM.Musicoff(GetComponent<tk2dSprite>());
	}
}
