using UnityEngine;

public class BrickController : MyObjectController
{
	public Transform effectDead = null;
	public Transform model = null;
	public int rowIndex = 0;
	public int colIndex = 0;
	public Transform item;
	public Transform keyItem;
	bool isActive = true;

	/// <summary>
	/// Only the first call counts, since the collider stays until the brick goes 1 s later: it
	/// decrements NumberBrickLive, and the call that reaches zero reveals GameManager.KeyItem.
	/// </summary>
	public override void  Dead ()
	{
		if (!isActive) {
			return;
		}
		isActive = false;
		//add effect one dead
		Transform destroyEffect = Instantiate (effectDead, transform.position, Quaternion.identity) as Transform;
		Destroy (destroyEffect.gameObject, 3f);
		model.gameObject.SetActive (false);
		if (item != null) {
			item.gameObject.SetActive (true);
			// The dropped item is removed after 15 s.
			Destroy (item.gameObject, 15f);
		}

		GameManager.NumberBrickLive--;
		if (GameManager.NumberBrickLive == 0) {
			GameManager.KeyItem.gameObject.SetActive (true);
		}
		Destroy (this.gameObject, 1f);
		
		return;
	}
	
	
}
