/*
 * Record for one promoted game, filled from an XML ad node; fields the XML omits keep these
 * defaults.
 */
using UnityEngine;

public class GameWL
{
	public string name = "";

	public string package = "";

	public string img = "";

	public string filename = "";

	public bool bMenuShow = true;

	public bool bPlayShow = true;

	public int showinterval = 180;

	public int showcount = 2;

	public int adtype;

	public bool bStoreShow;

	public bool bExitShow;

	public int hasShowCount;

	/// <summary>
	/// Set by GameWLManager.loadTextures and left null when the image fails to load.
	/// </summary>
	public Texture2D texture;
}
