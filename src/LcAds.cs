using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the cross-promotion part: reads back the saved list, asks the ad server for a new one,
/// downloads its images and loads them as textures.
/// </summary>
public class LcAds : MonoBehaviour
{
	public static LcAds lcAds;

	// The list's positions and images are given for an 800x480 screen.
	public static float xScale = 1f;
	public static float yScale = 1f;

	AdsWL adsWL = new AdsWL();

	void Awake()
	{
		lcAds = this;
		xScale = Screen.width / 800f;
		yScale = Screen.height / 480f;
	}

	void Start()
	{
		FileManager fileManager = new FileManager();
		string path = fileManager.PathForFile("WL.wat");
		if (File.Exists(path))
		{
			adsWL.ParseWLXml(Encoding.Default.GetString(fileManager.ReadFile(path)));
			AdsWL.gameWLManager.loadTextures();
		}
		StartCoroutine(adsWL.getAds());
	}

	void Update()
	{
		if (AdsWL.bUpdateImageToBtn)
		{
			AdsWL.bUpdateImageToBtn = false;
			AdsWL.gameWLManager.loadTextures();
		}
	}

	public void DownloadImg()
	{
		FileManager fileManager = new FileManager();
		foreach (GameWL gameWL in AdsWL.gameWLManager.gameWLS)
		{
			StartCoroutine(fileManager.DownloadFile(gameWL.img, fileManager.PathForFile(gameWL.filename)));
		}
	}
}
