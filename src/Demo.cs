/*
 * Draws two immediate-mode buttons that forward share and feedback requests to EasySDK.
 */
using UnityEngine;

public class Demo :MonoBehaviour {
	private void OnGUI ()
	{
		if(GUI.Button(new Rect(200,0,150,80), "Share"))
		{
			EasySDK.CallShare("分享内容","标题");
		}

		if(GUI.Button(new Rect(200,90,150,80), "Feedback"))
		{
			EasySDK.CallFeedBack();
		}
	}
}
