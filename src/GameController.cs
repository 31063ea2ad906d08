using UnityEngine;

/// <summary>
/// State kept across scenes: the level being played and the highest unlocked one.
/// </summary>
public class GameController
{
	public static int GameLevel = 1;
	public static int UnlockLevel = 1;

	public static void LoadScene (int index)
	{
		Application.LoadLevel (index);
	}

	public static void ShowBanner ()
	{
		AdBanner.Show ();
	}
}
