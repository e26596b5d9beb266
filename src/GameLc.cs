/*
 * Holds global game defaults; packageName is sent by AdsWL in its config request.
 */
using UnityEngine;

public class GameLc
{
	public static string packageName = "test";

	public static GameStateLc gameState = GameStateLc.MENU;
}
