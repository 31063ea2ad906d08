/*
 * Holds one level tile's number, best score and lock flag, and mirrors the number and score into
 * the TextMesh of two child transforms.
 */
using UnityEngine;

public class LevelMenuController : MonoBehaviour 
{
	//sub objects
	public Transform TextLevel;
	public Transform TextMaxScore;
	
	//data
	public int level;
	public int maxScore;
	public bool isLocked = false;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SetLevel(int value)
	{
		// Both child transforms must carry a TextMesh, or this throws before the field is set.
		TextLevel.GetComponent<TextMesh>().text = value.ToString();
		level = value;
	}
	
	public void SetMaxScore(int value)
	{
		TextMaxScore.GetComponent<TextMesh>().text = value.ToString();
		maxScore = value;
	}
	
	public int GetLevel()
	{
		return level;
	}
	
	public bool IsLocked
	{
		get
		{
			return isLocked;
		}
		set
		{
			isLocked = value;
		}
	}
}
