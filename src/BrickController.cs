using UnityEngine;

public class BrickController : MyObjectController
{
	public Transform effectDead = null;
	public Transform model = null;
	public int rowIndex = 0;
	public int colIndex = 0;
	public Transform item;
	public Transform keyItem;

	/// <summary>
	/// Call once per brick: each call decrements NumberBrickLive, and the call that reaches zero
	/// reveals GameManager.KeyItem.
	/// </summary>
	public override void  Dead ()
	{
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
