/*
 * Fetches a configuration of promoted games from a server and turns it into GameWL entries in the
 * shared gameWLManager. getAds posts a JSON description of the device and app and waits for the
 * reply. getAdsRet unwraps the rc, msg and data fields and, on rc 0, parses the data as XML. It
 * then saves that XML to WL.wat and asks LcAds to download images. ret keeps the last result code,
 * and -1 means no reply has been handled yet.
 */
using System.Collections;
using System.Text;
using System.Xml;
using LitJson;
using UnityEngine;

public class AdsWL
{
	public static bool bTest = false;

	public const string Server = "http://api.adservice.example/games/gamesWL";

	public static string session = null;

	public static int ret = -1;

	public static RMD rmd = null;

	public static GameWLManager gameWLManager = new GameWLManager();

	public static bool bUpdateImageToBtn = false;

	private void Reset()
	{
		ret = -1;
	}

	/// <summary>
	/// A new RMD is filled field by field, so a parse failure returns a partly filled object
	/// instead of throwing.
	/// </summary>
	private RMD getRMD(string postRet)
	{
		rmd = new RMD();
		try
		{
			Debug.Log(postRet);
			JsonData jsonData = JsonMapper.ToObject(postRet);
			rmd.setRc(int.Parse(jsonData["rc"].ToString()));
			rmd.setMsg(jsonData["msg"].ToString());
			rmd.setData(jsonData["data"]);
			return rmd;
		}
		catch (System.Exception)
		{
			return rmd;
		}
	}

	public IEnumerator getAds()
	{
		Reset();
		Hashtable request = new Hashtable();
		request["ServerVersion"] = "1";
		request["AppVersion"] = "1";
		request["ApiLevel"] = "16";
		request["PackageName"] = GameLc.packageName;
		request["Language"] = Application.systemLanguage;
		request["Platform"] = "Android";
		// Sends the id from the last parsed config, -1 if none, so the server can tell which
		// version the client has.
		request["AdsWLVersion"] = gameWLManager.id + "";
		request["Test"] = bTest.ToString();
		// A square screen counts as portrait.
		request["orientation"] = (Screen.width <= Screen.height) ? "portrait" : "landscape";
		string jsonStr = LitJson.JsonMapper.ToJson(request);
		byte[] data = Encoding.UTF8.GetBytes(jsonStr);
		// Giving WWW a body sends it as a POST.
		WWW www = new WWW(Server, data);
		yield return www;
		// On a network error ret stays -1 from Reset.
		if (www.error != null)
		{
			Debug.Log(www.error);
			yield break;
		}
		getAdsRet(www.text);
	}

	private void getAdsRet(string postRet)
	{
		try
		{
			rmd = getRMD(postRet);
			Debug.Log(rmd.rc);
			Debug.Log(rmd.msg);
			Debug.Log(rmd.data);
			// ret is set before the XML is parsed, so it can read 0 even when parsing then throws
			// and is swallowed below.
			ret = rmd.rc;
			if (rmd.rc == 0)
			{
				string text = rmd.data.ToString();
				ParseWLXml(text);
				FileManager fileManager = new FileManager();
				// Encoding.Default, not UTF-8, is used for the saved copy; readers of WL.wat must
				// decode it the same way.
				fileManager.SaveNativeFile(Encoding.Default.GetBytes(text), fileManager.PathForFile("WL.wat"));
				LcAds.lcAds.DownloadImg();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void ParseWLXml(string text)
	{
		XmlDocument xmlDocument = new XmlDocument();
		// With no resolver, external DTDs and entities referenced by the XML are not fetched.
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(text);
		// A missing game root makes SelectSingleNode return null and throws, which getAdsRet
		// catches.
		foreach (XmlNode childNode in xmlDocument.SelectSingleNode("game").ChildNodes)
		{
			if ("id".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				gameWLManager.id = int.Parse(childNode.InnerText);
				continue;
			}
			// These id nodes are only logged, not stored anywhere.
			if ("admobbannerid".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				continue;
			}
			if ("admobfullid".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				continue;
			}
			if ("unityid".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				continue;
			}
			if ("chartboostappid".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				continue;
			}
			if ("chartboostappsign".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				continue;
			}
			if ("MenuShowPos".Equals(childNode.Name))
			{
				try
				{
					// Only the first two comma parts are used; for "30, abc" x becomes 30, then
					// the parse of y throws and y keeps its earlier value.
					string[] menuPos = childNode.InnerText.Split(',');
					for (int i = 0; i < menuPos.Length; i++)
					{
						if (i == 0)
						{
							gameWLManager.menuShowPos.x = int.Parse(menuPos[i].Trim());
						}
						else if (i == 1)
						{
							gameWLManager.menuShowPos.y = int.Parse(menuPos[i].Trim());
						}
					}
					Debug.Log(gameWLManager.menuShowPos);
				}
				catch (System.Exception)
				{
				}
				continue;
			}
			if ("StoreShowPos".Equals(childNode.Name))
			{
				try
				{
					string[] storePos = childNode.InnerText.Split(',');
					for (int j = 0; j < storePos.Length; j++)
					{
						if (j == 0)
						{
							gameWLManager.storeShowPos.x = int.Parse(storePos[j].Trim());
						}
						else if (j == 1)
						{
							gameWLManager.storeShowPos.y = int.Parse(storePos[j].Trim());
						}
					}
					Debug.Log(gameWLManager.storeShowPos);
				}
				catch (System.Exception)
				{
				}
				continue;
			}
			if ("PlayShowPos".Equals(childNode.Name))
			{
				try
				{
					string[] playPos = childNode.InnerText.Split(',');
					for (int k = 0; k < playPos.Length; k++)
					{
						if (k == 0)
						{
							gameWLManager.playShowPos.x = int.Parse(playPos[k].Trim());
						}
						else if (k == 1)
						{
							gameWLManager.playShowPos.y = int.Parse(playPos[k].Trim());
						}
					}
					Debug.Log(gameWLManager.playShowPos);
				}
				catch (System.Exception)
				{
				}
				continue;
			}
			if ("ExitShowPos".Equals(childNode.Name))
			{
				try
				{
					string[] exitPos = childNode.InnerText.Split(',');
					for (int l = 0; l < exitPos.Length; l++)
					{
						if (l == 0)
						{
							gameWLManager.exitShowPos.x = int.Parse(exitPos[l].Trim());
						}
						else if (l == 1)
						{
							gameWLManager.exitShowPos.y = int.Parse(exitPos[l].Trim());
						}
					}
					Debug.Log(gameWLManager.exitShowPos);
				}
				catch (System.Exception)
				{
				}
				continue;
			}
			if (!"ads".Equals(childNode.Name))
			{
				continue;
			}
			foreach (XmlNode adNode in childNode.ChildNodes)
			{
				if (!"ad".Equals(adNode.Name))
				{
					continue;
				}
				// Each ad starts from GameWL defaults, so a missing or unparsable field keeps its
				// default.
				GameWL gameWL = new GameWL();
				foreach (XmlNode adField in adNode.ChildNodes)
				{
					if ("adtype".Equals(adField.Name))
					{
						try
						{
							gameWL.adtype = int.Parse(adField.InnerText);
							Debug.Log(gameWL.bMenuShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("name".Equals(adField.Name))
					{
						gameWL.name = adField.InnerText;
						Debug.Log(gameWL.name);
						continue;
					}
					if ("package".Equals(adField.Name))
					{
						gameWL.package = adField.InnerText;
						Debug.Log(gameWL.package);
						continue;
					}
					if ("img".Equals(adField.Name))
					{
						gameWL.img = adField.InnerText;
						Debug.Log(gameWL.img);
						continue;
					}
					if ("filename".Equals(adField.Name))
					{
						gameWL.filename = adField.InnerText;
						Debug.Log(gameWL.filename);
						continue;
					}
					if ("MenuShow".Equals(adField.Name))
					{
						try
						{
							// bool.Parse accepts "true" or "false" in any letter case; anything
							// else leaves the default.
							gameWL.bMenuShow = bool.Parse(adField.InnerText);
							Debug.Log(gameWL.bMenuShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("StoreShow".Equals(adField.Name))
					{
						try
						{
							gameWL.bStoreShow = bool.Parse(adField.InnerText);
							Debug.Log(gameWL.bStoreShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("PlayShow".Equals(adField.Name))
					{
						try
						{
							gameWL.bPlayShow = bool.Parse(adField.InnerText);
							Debug.Log(gameWL.bPlayShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("ExitShow".Equals(adField.Name))
					{
						try
						{
							gameWL.bExitShow = bool.Parse(adField.InnerText);
							Debug.Log(gameWL.bExitShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("showinterval".Equals(adField.Name))
					{
						try
						{
							gameWL.showinterval = int.Parse(adField.InnerText);
							Debug.Log(gameWL.bExitShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("showcount".Equals(adField.Name))
					{
						try
						{
							gameWL.showcount = int.Parse(adField.InnerText);
							Debug.Log(gameWL.showcount);
						}
						catch (System.Exception)
						{
						}
					}
				}
				// addGameWL drops any earlier entry with the same package, so the last ad per
				// package wins.
				gameWLManager.addGameWL(gameWL);
			}
		}
	}
}
