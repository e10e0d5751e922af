/*
 * On press, destroys the GameManager's tiles if one exists, switches to "Main" and hides the help
 * table.
 */
using UnityEngine;

public class GameStartScript : MonoBehaviour {
	public SenceManager SM;
	public tk2dSprite	 HelpTable;
	
	void Start () {
	
	}
	void Update () {
	
	}
	void OnMouseDown() {
		if(FindObjectOfType<GameManager>() != null) {
			FindObjectOfType<GameManager>().DestoryCube();
		}
		SM.ShowSence("Main");
		HelpTable.gameObject.SetActive(false);
	}
	
	
}
