using UnityEngine;

public class ShareScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnMouseDown()
    {
        // The same text is passed for both share arguments.
        EasySDK.CallShare("全国只有10%的玩家可以合到10，快和朋友们一起来试一试吧！", "全国只有10%的玩家可以合到10，快和朋友们一起来试一试吧！");
    }
}
