/*
 * On startup, picks whether the tk2d camera's first resolution override fits height or fits width,
 * by comparing the camera's pixel aspect with a target ratio.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour {
	public static CameraControl instance;

	tk2dCamera mainCamera;
	void Awake () {
		float ratio = 2.0f/3.0f;
		// The target ratio is 1.5 on a landscape screen and 2/3 otherwise.
		if (Screen.width > Screen.height)
		{
			ratio =  1.5f;
		}
		mainCamera = gameObject.GetComponent<tk2dCamera> ();
		// An aspect at or above the target fits height; anything narrower fits width.
		if (camera.pixelWidth / camera.pixelHeight >= ratio)
		{
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitHeight;
		} else
		{
			mainCamera.resolutionOverride[0].autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitWidth;
		}
	}
	// Use this for initialization
	void Start () {
	}

	
	// Update is called once per frame
	void Update () {
	}
}
