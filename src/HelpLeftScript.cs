/*
 * Forwards a mouse press on this object to SHS.MoveLeft.
 */
using UnityEngine;

public class HelpLeftScript : MonoBehaviour {
	public ShowHelpScript SHS;
	
	void Start () {
	
	}
	void Update () {
	
	}
	
	void OnMouseDown() {
		SHS.MoveLeft();
	
	}
}
