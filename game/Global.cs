using UnityEngine;

/// <summary>
/// State shared by the game's scripts for the running level, the prefs password and the links.
/// </summary>
public class Global {
	public static bool isPause, isGameOver, isSuccess, isBulletFired, isGameStarted, ismainMenu, restartLevel, useTimer, attckOncar;
	public static int totalBulletShot, score, totalKill, targetKill, currentCar, playerHealth, targetLap, totalLap;
	public static float targetTime, curntSpeed;
	public static Transform Path;

	public static string PASSWORD = "gamePrefs#2015";
	public static string MarkeetLink = "https://play.google.com/store/apps/details?id=com.example.game";
	public static string MoreappsLink = "https://play.google.com/store/apps/developer?id=com.example";
	public static string shareSubj = "Play this game with me";
	public static string shareText = "Get it free: " + MarkeetLink;
}
