/*
 * Forwards a mouse press on this object to SHS.MoveRight.
 */
using UnityEngine;

public class HelpRightScript : MonoBehaviour {
	public ShowHelpScript SHS;
	
	void Start () {
	
	}
	void Update () {
	
	}
	
	void OnMouseDown() {
		SHS.MoveRight();
	
	}
}
