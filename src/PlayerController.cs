using UnityEngine;

/// <summary>
/// The player that InputController steers: walks one unit a second for each shoe and loses a
/// heart to each flame.
/// </summary>
public class PlayerController : AnimalContrller
{
	public void SetSpeed (int n)
	{
		speed = n;
	}

	public override void Dead ()
	{
		InputController.NumberHeart--;
		// With no heart left the game goes back to the level list.
		if (InputController.NumberHeart <= 0) {
			GameController.LoadScene (1);
		}
	}
}
