using UnityEngine;

/// <summary>
/// Base of everything that a flame or a contact can kill; BombController calls Dead through it.
/// </summary>
public abstract class MyObjectController : MonoBehaviour
{
	public abstract void Dead ();
}
