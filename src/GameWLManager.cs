/*
 * Keeps the parsed promoted-game list and the screen positions for each place it is shown.
 * addGameWL keeps one entry per package; loadTextures reads each entry's saved image file and
 * resizes it by the LcAds scale factors.
 */
using System.Collections;
using UnityEngine;

public class GameWLManager
{
	public int id = -1;

	public ArrayList gameWLS = new ArrayList();

	public Vector2 menuShowPos = new Vector2(25f, 25f);

	public Vector2 storeShowPos = new Vector2(0f, 410f);

	public Vector2 playShowPos = new Vector2(0f, 410f);

	public Vector2 exitShowPos = new Vector2(0f, 410f);

	public void addGameWL(GameWL gamewl)
	{
		// Matching is by package string, so a re-parsed ad replaces the old one and moves to the
		// end.
		for (int i = 0; i < gameWLS.Count; i++)
		{
			if (((GameWL)gameWLS[i]).package.Equals(gamewl.package))
			{
				gameWLS.RemoveAt(i);
			}
		}
		gameWLS.Add(gamewl);
	}

	public void loadTextures()
	{
		FileManager fileManager = new FileManager();
		for (int i = 0; i < gameWLS.Count; i++)
		{
			GameWL gameWL = (GameWL)gameWLS[i];
			// LoadImage replaces the 1x1 placeholder size with the file's real size.
			gameWL.texture = new Texture2D(1, 1);
			try
			{
				gameWL.texture.LoadImage(fileManager.ReadFile(fileManager.PathForFile(gameWL.filename)));
				// Target size is the loaded size times the scale, truncated; a width of 200 with
				// xScale 1.5 gives 300.
				TextureScale.Bilinear(gameWL.texture, (int)(gameWL.texture.width * LcAds.xScale), (int)(gameWL.texture.height * LcAds.yScale));
				Debug.Log("gameWl.texture" + gameWL.texture.width + ", " + gameWL.texture.height);
			}
			catch (System.Exception e)
			{
				// Any read or decode failure leaves texture null, so users must check it before
				// drawing.
				gameWL.texture = null;
				Debug.Log(e.ToString());
			}
		}
	}
}
