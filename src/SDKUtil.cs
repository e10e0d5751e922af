/*
 * Writes SDK settings into the platform project files under the Unity Assets folder. AndriodConfig
 * updates meta-data values and activity orientation in the Android manifest, then exports the
 * share image. AndriodConfigChannel sets only the channel entry. IOSConfig uses readIOSFile to
 * rebuild the iOS parameter header line by line and saveFile to overwrite it. Every method edits
 * its file in place.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class SDKUtil {

	public static void AndriodConfig(Texture2D shareimg,string umengAppKey, string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string mmpayAppId,string mmpayAppSecret,string sswAppKey,string shareTitle,string shareUrl,string shareUseQQ,string shareUseWeixin,string orientationStr){
		// The checks run in order and use case-sensitive matching. "LandscapeLeft" and
		// "AutoRotation" become "landscape", and "PortraitUpsideDown" becomes "portrait". A value
		// matching neither check passes through unchanged.
		if (orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation"))
		{
			orientationStr = "landscape";
		}
		if (orientationStr.Contains("Portrait"))
		{
			orientationStr = "portrait";
		}
		//写入配置
		string path=UnityEngine.Application.dataPath+"/Plugins/Android/AndroidManifest.xml";
		XmlDocument Doc = new XmlDocument();
		// A null resolver keeps Load from fetching external DTDs or entities.
		Doc.XmlResolver = null;
		Doc.Load(path);
		XmlNodeList list = Doc.GetElementsByTagName("meta-data");
		// The else-if chain lets each meta-data element match at most one key. Elements whose
		// android:name matches no key, or that have no such attribute, are left untouched.
		foreach (XmlNode node in list)
		{
			XmlElement element = (XmlElement)node;
			if (element.GetAttribute("android:name") == "UMENG_APPKEY")
			{
				element.SetAttribute("android:value", umengAppKey);
			}
			else if (element.GetAttribute("android:name") == "weixinAppID")
			{
				element.SetAttribute("android:value", weixinAppId);
			}
			else if (element.GetAttribute("android:name") == "weixinAppSecret")
			{
				element.SetAttribute("android:value",weixinAppSecret);
			}
			else if (element.GetAttribute("android:name") == "qqAppID")
			{
				// The QQ id gets the literal prefix "a" before it is stored.
				element.SetAttribute("android:value","a"+qqAppId);
			}
			else if (element.GetAttribute("android:name") == "qqAppSecret")
			{
				element.SetAttribute("android:value",qqAppSecret);
			}
			else if (element.GetAttribute("android:name") == "mmpayAppId")
			{
				// The mmpay id gets the same "a" prefix as the QQ id.
				element.SetAttribute("android:value","a"+mmpayAppId);
			}
			else if (element.GetAttribute("android:name") == "mmpayAppSecret")
			{
				element.SetAttribute("android:value",mmpayAppSecret);
			}
			else if (element.GetAttribute("android:name") == "sswAppKey")
			{
				element.SetAttribute("android:value",sswAppKey);
			}

			else if (element.GetAttribute("android:name") == "UMENG_SHARETITLE")
			{
				element.SetAttribute("android:value",shareTitle);
			}

			else if (element.GetAttribute("android:name") == "UMENG_SHAREURL")
			{
				element.SetAttribute("android:value",shareUrl);
			}
			else if (element.GetAttribute("android:name") == "UMENG_SHAREQQ")
			{
				element.SetAttribute("android:value",shareUseQQ);
			}
			else if (element.GetAttribute("android:name") == "UMENG_SHAREWEIXIN")
			{
				element.SetAttribute("android:value",shareUseWeixin);
			}
			
		}

		XmlNodeList configOriList = Doc.GetElementsByTagName("activity");
		// Only activities that already declare android:screenOrientation are changed. The
		// attribute is never added to other activities.
		foreach (XmlNode node1 in configOriList)
		{
			XmlElement element = (XmlElement)node1;
			if(element.HasAttribute("android:screenOrientation")){
				element.SetAttribute("android:screenOrientation", orientationStr);
			}
		}

		// Nothing reaches disk until this save, so an exception earlier in the method leaves the
		// manifest unchanged.
		Doc.Save(path);

		// The manifest is saved first, so a missing share image still leaves the manifest updated
		// and only logs an error.
		if (shareimg!=null) 
		{
			string path1=UnityEngine.Application.dataPath+"/Plugins/Android/assets/shareimg.jpg";
			// EncodeToPNG requires a readable texture. The PNG bytes are written to the
			// shareimg.jpg path, and FileMode.Create replaces any earlier file there.
			byte[] png=shareimg.EncodeToPNG();
			BinaryWriter bw=new BinaryWriter(new FileStream(path1,FileMode.Create));
			bw.Write(png);
			bw.Flush();
			bw.Close();
			Debug.Log("commit succuss");
		}
		else
		{
			Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
		}
	}


	/// <summary>
	/// Updates the channel meta-data value with the same load, edit and save steps as
	/// AndriodConfig.
	/// </summary>
	public static void AndriodConfigChannel(string channel)
	{
		string path=UnityEngine.Application.dataPath+"/Plugins/Android/AndroidManifest.xml";
		XmlDocument Doc = new XmlDocument();
		Doc.XmlResolver = null;
		Doc.Load(path);
		XmlNodeList list = Doc.GetElementsByTagName("meta-data");
		foreach (XmlNode node in list)
		{
			XmlElement element = (XmlElement)node;
			if (element.GetAttribute("android:name") == "UMENG_CHANNEL")
			{
				element.SetAttribute("android:value", channel);
			}
		}
		Doc.Save(path);
	}

	public static void IOSConfig(string umengAppKey, string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string shareTitle,string shareUrl,string adsMogoKey)
	{
		string path=UnityEngine.Application.dataPath+"/Plugins/iOS/MyParameters.h";
		// The whole header is read into memory before saveFile truncates and rewrites the same
		// path.
		saveFile(path,readIOSFile(path,umengAppKey,weixinAppId,weixinAppSecret,qqAppId,qqAppSecret,shareTitle,shareUrl,adsMogoKey));
	}

	public static string readIOSFile(string path,string umengAppKey, string weixinAppId,string weixinAppSecret,string qqAppId,string qqAppSecret,string shareTitle,string shareUrl,string adsMogoKey)
	{
		string str=string.Empty;

		StreamReader sr=File.OpenText(path);
		string nextLine;
		// A line is replaced when it contains its marker substring and the matching value is
		// neither null nor empty. For example, a line containing "*shareUrl" with shareUrl "x"
		// becomes NSString *shareUrl = @"x";. Empty values keep the line as it was.
		while((nextLine=sr.ReadLine())!=null)
		{
			if(nextLine.Contains("*umengAppKey")&&umengAppKey!=null&&umengAppKey!=string.Empty)
			{
				nextLine="NSString *umengAppKey = @\""+umengAppKey+"\";";
			}
			if(nextLine.Contains("*weixinAppId")&&weixinAppId!=null&&weixinAppId!=string.Empty)
			{
				nextLine="NSString *weixinAppId = @\""+weixinAppId+"\";";
			}
			if(nextLine.Contains("*weixinAppSecret")&&weixinAppSecret!=null&&weixinAppSecret!=string.Empty)
			{
				nextLine="NSString *weixinAppSecret = @\""+weixinAppSecret+"\";";
			}
			if(nextLine.Contains("*qqAppId")&&qqAppId!=null&&qqAppId!=string.Empty)
			{
				nextLine="NSString *qqAppId = @\""+qqAppId+"\";";
			}
			if(nextLine.Contains("*qqAppSecret")&&qqAppSecret!=null&&qqAppSecret!=string.Empty)
			{
				nextLine="NSString *qqAppSecret = @\""+qqAppSecret+"\";";
			}
			if(nextLine.Contains("*shareTitle")&&shareTitle!=null&&shareTitle!=string.Empty)
			{
				nextLine="NSString *shareTitle = @\""+shareTitle+"\";";
			}
			if(nextLine.Contains("*shareUrl")&&shareUrl!=null&&shareUrl!=string.Empty)
			{
				nextLine="NSString *shareUrl = @\""+shareUrl+"\";";
			}
			if(nextLine.Contains("*adsMogokey")&&adsMogoKey!=null&&adsMogoKey!=string.Empty)
			{
				nextLine="NSString *adsMogokey = @\""+adsMogoKey+"\";";
			}
			// ReadLine strips line endings, so each line is rejoined with "\n", and the result
			// always ends with a newline.
			str+=nextLine+"\n";
		}
		sr.Close();
		sr.Dispose();

		return str;
	}

	public static void saveFile(string path,string text)
	{
		// FileMode.Create truncates an existing file before the text is written.
		StreamWriter strw=new StreamWriter(new FileStream(path,FileMode.Create,FileAccess.Write));
		strw.Write(text);
		strw.Flush();
		strw.Close();
	}
}
