// Stand-in for the engine's Android bridge and for the SDK's Java activity, a share, feedback and
// billing service that is not rebuilt: each call is written to the output and answered by
// SendMessage to the "EasySDK" object, as the SDK's Java side answers. Purchases are never paid.
using UnityEngine;

public class AndroidJavaObject
{
	public void Call(string methodName, params object[] args)
	{
		Runtime.Log(methodName + "(" + string.Join(", ", args) + ")");
		if (methodName == "openShare")
			Runtime.SendMessage("EasySDK", "ShareCallBackSuccess");
		else if (methodName == "purchases")
			Runtime.SendMessage("EasySDK", "PayFailed", "no billing service");
		else if (methodName == "onExit")
			Application.Quit();
	}
}

public class AndroidJavaClass : AndroidJavaObject
{
	public AndroidJavaClass(string className) { }

	// The only static that the scripts read is UnityPlayer's currentActivity.
	public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
}
