using UnityEngine;

/// <summary>
/// Game scene state that the scripts read through statics: the key item, the camera pivot, the
/// bomb fuse and the live brick and enemy counts.
/// </summary>
public class GameManager : MonoBehaviour
{
	public Transform keyItem;
	public Vector3 lookUpPos;
	public float bombTimeToDistroy = 3f;

	public static int NumberBrickLive = 0;
	public static int NumberEnemyLive = 0;
	public static Transform KeyItem;
	public static Vector3 LookUpPos;
	public static float BombTimeToDistroy = 3f;

	// Use this for initialization
	void Start ()
	{
		KeyItem = keyItem;
		LookUpPos = lookUpPos;
		BombTimeToDistroy = bombTimeToDistroy;

		NumberBrickLive = GameObject.FindGameObjectsWithTag ("brick").Length;
		NumberEnemyLive = GameObject.FindGameObjectsWithTag ("enemy").Length;
		// The key stays hidden until the last brick is destroyed.
		KeyItem.gameObject.SetActive (false);
	}
}
