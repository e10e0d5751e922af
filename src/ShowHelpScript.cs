/*
 * Pages a help panel sideways in 7-unit steps from x 0 to -21, each step animated by iTween over
 * half a second. OnEnable resets it to the first page, and MoveRight or MoveLeft act only when its
 * position matches a stop.
 */
using UnityEngine;

public class ShowHelpScript : MonoBehaviour 
{
	public GameObject HelpPanle;
	Vector3 HelpPos1;
	Vector3 HelpPos2;
	Vector3 HelpPos3;

	void OnEnable()
	{
		HelpPanle.transform.localPosition=Vector3.zero;
	}

	void Awake()
	{
		iTween.Init (HelpPanle);
	}

	// Use this for initialization
	void Start () 
	{
		// Page n sits at x = -7n, so the fourth page, at -21, is the last.
		HelpPos1 = new Vector3 (-7f, 0f, 0f);
		HelpPos2 = new Vector3 (-14f, 0f, 0f);
		HelpPos3 = new Vector3 (-21f, 0f, 0f);

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void MoveRight()
	{
		if(HelpPanle.transform.position==Vector3.zero)
		{
			iTween.MoveTo(HelpPanle, HelpPos1 ,0.5f);
		}
		if(HelpPanle.transform.position==HelpPos1)
		{
			iTween.MoveTo(HelpPanle, HelpPos2 ,0.5f);
		}
		if(HelpPanle.transform.position==HelpPos2)
		{
			iTween.MoveTo(HelpPanle, HelpPos3 ,0.5f);
		}
	}

	public void MoveLeft()
	{
		if(HelpPanle.transform.position==HelpPos1)
		{
			iTween.MoveTo(HelpPanle, Vector3.zero ,0.5f);
		}
		if(HelpPanle.transform.position==HelpPos2)
		{
			iTween.MoveTo(HelpPanle, HelpPos1 ,0.5f);
		}
		if(HelpPanle.transform.position==HelpPos3)
		{
			iTween.MoveTo(HelpPanle, HelpPos2 ,0.5f);
		}
	}
}
