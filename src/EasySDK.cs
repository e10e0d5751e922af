using UnityEngine;
using System.Runtime.InteropServices;

public class EasySDK : MonoBehaviour
{
	private static EasySDK instance = null;
	public Texture2D shareimg;

	[DllImport("__Internal")]
	public static extern void _umengShare(string shareContent);

	[DllImport("__Internal")]
	public static extern void _umengFeedBack();

	[DllImport("__Internal")]
	public static extern void _initAds(int adsPoint);

	[DllImport("__Internal")]
	public static extern void _showAds();

	[DllImport("__Internal")]
	public static extern void _hideAds();

	[DllImport("__Internal")]
	public static extern void _purchases(string productID);

	public string umengAppKey="Your IOS umeng.com AppKey";
	public bool useQQ = true;
	public bool useWeixin = true;

	public string weixinAppId = "Your IOS WeixinAppId";
	public string weixinAppSecret = "Your IOS WeixinAppSecret";
	public string qqAppId = "Your IOS QQAppId";
	public string qqAppSecret = "Your IOS QQAppSecret";

	public string shareTitle="分享标题";
	public string shareUrl = "http://www.gamestudio.example";

	public string mmpayAppId = "Your mmpayAppId";
	public string mmpayAppSecret = "Your mmpayAppSecret";

	public string sswAppKey = "Your sswAppKey";

	private string adsMogoKey = "Your adsMogoKey";

	public static EasySDK Instance
	{
		get
		{
			if(instance == null)
			{
				instance = FindObjectOfType(typeof(EasySDK)) as EasySDK;
				if(instance == null)
				{
					instance = new GameObject("EasySDK").AddComponent<EasySDK>();
				}
			}
			return instance;
		}
	}

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else if(instance != this)
		{
			Destroy(gameObject);
			return;
		}
	}
	bool isPause = true;
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{	
			CallExit();
		}
	}

	private void UmengShare(string shareContent,string shareTitle)
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("openShare",new string[]{shareContent,shareTitle}); //直接调用Activity 中的方法 
		#endif
	}

	private void UmengFeedBack()
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("showFeedback"); //直接调用Activity 中的方法 
		#endif
	}

	#if UNITY_IPHONE || UNITY_ANDROID
	//分享
	public static void CallShare(string shareContent)
	{
		instance.UmengShare(shareContent,string.Empty);
	}

	//分享
	public static void CallShare(string shareContent,string shareTitle)
	{
		instance.UmengShare(shareContent,shareTitle);
	}

	//反馈
	public static void CallFeedBack()
	{
		instance.UmengFeedBack();
	}

	//初始化广告
	public static void CallInitAds(int adsPoint)
	{
	}

	//显示广告
	public static void CallShowAds()
	{
	}
	
	//停掉广告
	public static void CallHideAds()
	{
	}

	//跳转商店
	public static void CallPurchases(string payCode)
	{
		#if UNITY_IPHONE
			_purchases(payCode);
		#endif
		#if UNITY_ANDROID
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
			jo.Call("purchases",payCode);
		#endif
	}

	//退出框架
	public static void CallExit()
	{
		#if UNITY_ANDROID
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
		jo.Call("onExit"); //直接调用Activity 中的方法 
		#endif
	}
	#endif

	//SSW Config SDK
	public void SSWSdkConfig(string orientationStr)
	{
		string shareQQ = "true";
		string shareWeixin = "true";
		if (!useQQ)
		{
			shareQQ = "false";
		}
		if (!useWeixin)
		{
			shareWeixin = "false";
		}
		SDKUtil.AndriodConfig(shareimg,umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,mmpayAppId,mmpayAppSecret,sswAppKey,shareTitle,shareUrl,shareQQ,shareWeixin,orientationStr);
		SDKUtil.IOSConfig(umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,shareTitle,shareUrl,adsMogoKey);
	}

	//以下是回调函数
	public void ShareCallBackSuccess() 
	{
		Debug.Log("UnityShareCallBackSuccess");
	}
	public void ShareCallBackFailed() 
	{
		Debug.Log("UnityShareCallBackFailed");
	}
	public void PaySuccess(string paycode) 
	{
		Debug.Log("PaySuccess" + paycode);
	}
	public void PayFailed(string Reason) 
	{
		Debug.Log ("PayFailed" + Reason);
	}
}
