/*
 * Fires Breath once a second from Start, passing the Off and On colours to SM.BreathLight; it
 * plays a click on press and switches to "Main" on release.
 */
using UnityEngine;

public class GameStartButten : MonoBehaviour {
	public SenceManager SM;
	public AudioManager AM;
	
	private Color32 Off = new Color32(151,19,58,200);
	private Color32 On = new Color32(233,64,93,200);
	
	void Start () {
		InvokeRepeating("Breath", 0f, 1f);
	}
	void Breath() {
		SM.BreathLight(GetComponent<tk2dSprite>(), Off, On);
	}
	void Update () {
	}
	
	
	void OnMouseDown() {
		AM.Play("Click");
	}
	void OnMouseUp() {
		SM.ShowSence("Main");
	}
}
