/*
 * Reads unlock progress and per-level best scores from EncryptedPlayerPrefs, then lays out a grid
 * of level tiles under MenuContainer. Levels up to unlockLevel get the unlocked prefab with their
 * score; the rest get the locked prefab. Start runs LoadUserData before ShowListLevel because the
 * tile loop reads listMaxScore.
 */
using UnityEngine;
using System.Collections.Generic;

public class ListLevel : MonoBehaviour 
{	
	//level menu
	public Transform LevelMenuPrefab;
	public Transform LevelMenuLockPrefab;
	public Transform MenuContainer;

	public int LevelNumber = 21;
	public int RowLevel = 3;
	public int unlockLevel = 1;
	public Dictionary<int, int> listMaxScore = new Dictionary<int, int>();
	
	// Use this for initialization
	void Start () 
	{
		LoadUserData();

		ShowListLevel();
		
		GameController.ShowBanner();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ShowListLevel()
	{
		float ratioV = 1 * Screen.height / 720f;
		// Start corner from a screen point left of and below the screen origin, scaled like the
		// HUD; only its x and y are kept, and z comes from the fixed vector below.
		Vector3 startPos = Camera.main.ScreenToWorldPoint(new Vector3(-125 * ratioV,  - 100 * ratioV, 0f));
		Debug.Log(startPos);
		
		Vector3 startPos2Test = new Vector3(-9.99668f, -5.427296f, 0.8857656f);
		startPos2Test.x = startPos.x;
		startPos2Test.y = startPos.y;
		
		float xDistance = 2;
		float yDistance = 2;
		// Tiles created = RowLevel * (LevelNumber / RowLevel) with integer division; 21 levels in
		// 3 rows give a 3 by 7 grid.
		int rowMaxCount = LevelNumber / RowLevel;

		int actLevel = 1;
		for(int i = 0; i < RowLevel; i++)
		{
			for (int j = 0; j < rowMaxCount; j++)
			{
				// x grows with the column and y falls with the row, so level 1 sits top-left and
				// level 8 starts the second row.
				Vector3 newObjectPos = startPos2Test + new Vector3(j * xDistance, -i * yDistance, 0f);
				Transform newMenuObject;
				if(actLevel <= unlockLevel)
				{
					newMenuObject = Instantiate(LevelMenuPrefab, newObjectPos, Quaternion.identity) as Transform;
					newMenuObject.GetComponent<LevelMenuController>().SetLevel(actLevel);
					newMenuObject.GetComponent<LevelMenuController>().IsLocked = false;
					// listMaxScore holds exactly the keys 1 to unlockLevel, matching this branch.
					newMenuObject.GetComponent<LevelMenuController>().SetMaxScore(listMaxScore[actLevel]);
				}
				else
				{
					newMenuObject = Instantiate(LevelMenuLockPrefab, newObjectPos, Quaternion.identity) as Transform;
					newMenuObject.GetComponent<LevelMenuController>().SetLevel(actLevel);
					newMenuObject.GetComponent<LevelMenuController>().IsLocked = true;
				}
				
				newMenuObject.parent = MenuContainer;
				// Reassigned after parenting so the computed position is taken relative to
				// MenuContainer, not the world.
				newMenuObject.localPosition = newObjectPos;
				newMenuObject.gameObject.layer = 14;//level menu layer
				
				actLevel = actLevel + 1;
			}
		}
	}
	
	private void LoadUserData()
	{
		//get the unlock level and the max score for each level
		unlockLevel = EncryptedPlayerPrefs.GetInt("unlock_Level");
		// A stored 0 is treated as no progress: level 1 is unlocked and written back.
		if(unlockLevel == 0)
		{
			unlockLevel = 1;
			EncryptedPlayerPrefs.SetInt("unlock_Level", unlockLevel);
		}
		GameController.UnlockLevel = unlockLevel;
		
		for(int i = 1; i <= unlockLevel; i++)
		{
			int maxScore = EncryptedPlayerPrefs.GetInt("max_score_level_" + i.ToString());
			// Dictionary.Add throws on an existing key, so the list is filled once per instance,
			// from Start.
			listMaxScore.Add(i, maxScore);
		}
	}
}
