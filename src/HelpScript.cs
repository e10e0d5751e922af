/*
 * On press, activates the help table and tweens it to the world origin over half a second.
 */
using UnityEngine;

public class HelpScript : MonoBehaviour {
	public tk2dSprite HelpTable;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	void OnMouseDown() {
		HelpTable.gameObject.SetActive(true);
		iTween.MoveTo(HelpTable.gameObject,Vector3.zero,0.5f);
	}
}
