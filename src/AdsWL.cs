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

	private void Reset2()
	{
		ret = -1;
	}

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
		Reset2();
		Hashtable obj = new Hashtable();
		obj["ServerVersion"] = "1";
		obj["AppVersion"] = "1";
		obj["ApiLevel"] = "16";
		obj["PackageName"] = GameLc.packageName;
		obj["Language"] = Application.systemLanguage;
		obj["Platform"] = "Android";
		obj["AdsWLVersion"] = gameWLManager.id + "";
		obj["Test"] = bTest.ToString() ?? "";
		obj["orientation"] = ((Screen.width <= Screen.height) ? "portrait" : "landscape") ?? "";
		string jsonStr = LitJson.JsonMapper.ToJson(obj);
		byte[] data = Encoding.UTF8.GetBytes(jsonStr);
		WWW www = new WWW(Server, data);
		yield return www;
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
			ret = rmd.rc;
			if (rmd.rc == 0)
			{
				string text = rmd.data.ToString();
				ParseWeaponsXml(text);
				FileManager fileManager = new FileManager();
				fileManager.SaveNativeFile(Encoding.Default.GetBytes(text), fileManager.PathForFile("WL.wat"));
				LcAds.lcAds.DownloadImg();
			}
		}
		catch (System.Exception)
		{
		}
	}

	public void ParseWeaponsXml(string text)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.LoadXml(text);
		foreach (XmlNode childNode in xmlDocument.SelectSingleNode("game").ChildNodes)
		{
			if ("id".Equals(childNode.Name))
			{
				Debug.Log(childNode.InnerText);
				gameWLManager.id = int.Parse(childNode.InnerText);
				continue;
			}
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
					string[] array = childNode.InnerText.Split(',');
					for (int i = 0; i < array.Length; i++)
					{
						if (i == 0)
						{
							gameWLManager.menuShowPos.x = int.Parse(array[i].Trim());
						}
						else if (i == 1)
						{
							gameWLManager.menuShowPos.y = int.Parse(array[i].Trim());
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
					string[] array2 = childNode.InnerText.Split(',');
					for (int j = 0; j < array2.Length; j++)
					{
						if (j == 0)
						{
							gameWLManager.storeShowPos.x = int.Parse(array2[j].Trim());
						}
						else if (j == 1)
						{
							gameWLManager.storeShowPos.y = int.Parse(array2[j].Trim());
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
					string[] array3 = childNode.InnerText.Split(',');
					for (int k = 0; k < array3.Length; k++)
					{
						if (k == 0)
						{
							gameWLManager.playShowPos.x = int.Parse(array3[k].Trim());
						}
						else if (k == 1)
						{
							gameWLManager.playShowPos.y = int.Parse(array3[k].Trim());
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
					string[] array4 = childNode.InnerText.Split(',');
					for (int l = 0; l < array4.Length; l++)
					{
						if (l == 0)
						{
							gameWLManager.exitShowPos.x = int.Parse(array4[l].Trim());
						}
						else if (l == 1)
						{
							gameWLManager.exitShowPos.y = int.Parse(array4[l].Trim());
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
			foreach (XmlNode childNode2 in childNode.ChildNodes)
			{
				if (!"ad".Equals(childNode2.Name))
				{
					continue;
				}
				GameWL gameWL = new GameWL();
				foreach (XmlNode childNode3 in childNode2.ChildNodes)
				{
					if ("adtype".Equals(childNode3.Name))
					{
						try
						{
							gameWL.adtype = int.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bMenuShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("name".Equals(childNode3.Name))
					{
						gameWL.name = childNode3.InnerText;
						Debug.Log(gameWL.name);
						continue;
					}
					if ("package".Equals(childNode3.Name))
					{
						gameWL.package = childNode3.InnerText;
						Debug.Log(gameWL.package);
						continue;
					}
					if ("img".Equals(childNode3.Name))
					{
						gameWL.img = childNode3.InnerText;
						Debug.Log(gameWL.img);
						continue;
					}
					if ("filename".Equals(childNode3.Name))
					{
						gameWL.filename = childNode3.InnerText;
						Debug.Log(gameWL.filename);
						continue;
					}
					if ("MenuShow".Equals(childNode3.Name))
					{
						try
						{
							gameWL.bMenuShow = bool.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bMenuShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("StoreShow".Equals(childNode3.Name))
					{
						try
						{
							gameWL.bStoreShow = bool.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bStoreShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("PlayShow".Equals(childNode3.Name))
					{
						try
						{
							gameWL.bPlayShow = bool.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bPlayShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("ExitShow".Equals(childNode3.Name))
					{
						try
						{
							gameWL.bExitShow = bool.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bExitShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("showinterval".Equals(childNode3.Name))
					{
						try
						{
							gameWL.showinterval = int.Parse(childNode3.InnerText);
							Debug.Log(gameWL.bExitShow);
						}
						catch (System.Exception)
						{
						}
						continue;
					}
					if ("showcount".Equals(childNode3.Name))
					{
						try
						{
							gameWL.showcount = int.Parse(childNode3.InnerText);
							Debug.Log(gameWL.showcount);
						}
						catch (System.Exception)
						{
						}
					}
				}
				gameWLManager.addGameWL(gameWL);
			}
		}
	}
}
