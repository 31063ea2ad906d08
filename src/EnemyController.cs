/*
 * Drives a wandering enemy that moves through the inherited isMoving and speed, and picks new
 * headings in LateUpdate. When a countdown expires the enemy may turn to a clear side. Otherwise a
 * short forward ray spots a blocker and picks a random open direction, and a stopped enemy
 * restarts in any open direction. A direction counts as open when rays at height 1 on a fixed
 * layer mask hit nothing within 1 unit. SetMove keeps isMoving and the walk or idle clip in step,
 * and Dead counts the kill once.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyController : AnimalContrller
{
	
	public Animation ani;
	// Use this for initialization
	void Start ()
	{
		isMoving = true;
		// The first random turn comes 5 to 10 seconds after start; this replaces the field's
		// initial 0.5.
		timeChangeDirection = Random.Range (5f, 10f);

		// SetMove plays clips on ani, so ani has to be found here before any turn happens.
		ani = GetComponentInChildren<Animation> ();
	}

	float timeChangeDirection = 0.5f;

	// Update is called once per frame
	void LateUpdate ()
	{
		timeChangeDirection -= Time.deltaTime;
		Vector3 rayCastPosition = transform.position;
		rayCastPosition.y = 1f;

		Vector3 rayCastPositionDown = transform.position;
		// Extra ray origins 0.45 units behind and ahead of the centre let the side check catch a
		// blocker beside only part of the enemy's length.
		rayCastPositionDown = rayCastPositionDown - transform.forward * 0.45f;
		rayCastPositionDown.y = 1f;

		Vector3 rayCastPositionUp = transform.position;
		rayCastPositionUp = rayCastPositionUp + transform.forward * 0.45f;
		rayCastPositionUp.y = 1f;

		RaycastHit hit;
		int layerMask = 256 + 2048 + 512;
		//random change direction

		if (timeChangeDirection < 0f) {
			// A side counts as free only when all three origins see nothing within 1 unit. A turn
			// resets the countdown and returns, which skips the forward check this frame. If both
			// sides are blocked the countdown stays negative, so the check repeats every frame.
			List<Vector3> listDirection = new List<Vector3> ();
			if (!Physics.Raycast (rayCastPosition, transform.right, out hit, 1f, layerMask)
				&& !Physics.Raycast (rayCastPositionDown, transform.right, out hit, 1f, layerMask)
				&& !Physics.Raycast (rayCastPositionUp, transform.right, out hit, 1f, layerMask)) {
				listDirection.Add (transform.right);	
			}
			if (!Physics.Raycast (rayCastPosition, -transform.right, out hit, 1f, layerMask)
				&& !Physics.Raycast (rayCastPositionDown, -transform.right, out hit, 1f, layerMask)
				&& !Physics.Raycast (rayCastPositionUp, -transform.right, out hit, 1f, layerMask)) {
				listDirection.Add (-transform.right);	
			}
			if (listDirection.Count > 0) {
				int index = Random.Range (0, listDirection.Count);
				transform.forward = listDirection [index];
				timeChangeDirection = Random.Range (5f, 10f);
				return;
			}
		}

		// A blocker within 0.5 units ahead makes the enemy choose among reverse, right and left,
		// and it stops and idles when none is free. Hits tagged player or bomb do not count, so
		// the enemy keeps walking into them.
		if (Physics.Raycast (rayCastPosition, transform.forward, out hit, 0.5f, layerMask)
			&& hit.transform.gameObject.tag != "player" && hit.transform.gameObject.tag != "bomb") {
			List<Vector3> listDirection = new List<Vector3> ();
			if (!Physics.Raycast (rayCastPosition, -transform.forward, out hit, 1f, layerMask)) {
				listDirection.Add (-transform.forward);	
			}
			//check right
			if (!Physics.Raycast (rayCastPosition, transform.right, out hit, 1f, layerMask)) {
				listDirection.Add (transform.right);	
			}
			//check left
			if (!Physics.Raycast (rayCastPosition, -transform.right, out hit, 1f, layerMask)) {		
				listDirection.Add (-transform.right);	
			}
			
			if (listDirection.Count > 0) {
				int index = Random.Range (0, listDirection.Count);
				transform.forward = listDirection [index];								
				SetMove (true);
			} else {
				SetMove (false);
			}
		} else {
			// A stopped enemy tests all four directions each frame, straight ahead included, and
			// restarts on the first frame any of them is free.
			if (!isMoving) {
				List<Vector3> listDirection = new List<Vector3> ();
				if (!Physics.Raycast (rayCastPosition, transform.forward, out hit, 1f, layerMask)) {
					listDirection.Add (transform.forward);	
				}
				if (!Physics.Raycast (rayCastPosition, -transform.forward, out hit, 1f, layerMask)) {
					listDirection.Add (-transform.forward);	
				}
				if (!Physics.Raycast (rayCastPosition, transform.right, out hit, 1f, layerMask)) {
					listDirection.Add (transform.right);	
				}
				if (!Physics.Raycast (rayCastPosition, -transform.right, out hit, 1f, layerMask)) {		
					listDirection.Add (-transform.right);	
				}
				if (listDirection.Count > 0) {
					int index = Random.Range (0, listDirection.Count);
					transform.forward = listDirection [index];								
					SetMove (true);
				}
			}
		}
	}

	bool isActive = true;

	public override void  Dead ()
	{
		// Only the first call counts, since the collider stays until the enemy goes 0.5 s later:
		// it adds 10 points and decrements NumberEnemyLive.
		if (!isActive) {
			return;
		}
		isActive = false;
		GameManager.NumberEnemyLive--;
		InputController.Score += 10;
		Destroy (this.gameObject, 0.5f);
	}

	void OnCollisionEnter (Collision collision)
	{
		// Bumping another enemy picks a random free direction among all four, which may be the
		// current one.
		if (collision.gameObject.tag == "enemy") {
			Vector3 rayCastPosition = transform.position;
			rayCastPosition.y = 1f;
			RaycastHit hit;
			int layerMask = 256 + 2048 + 512;
			
			List<Vector3> listDirection = new List<Vector3> ();
			if (!Physics.Raycast (rayCastPosition, transform.forward, out hit, 1f, layerMask)) {
				listDirection.Add (transform.forward);	
			}
			if (!Physics.Raycast (rayCastPosition, -transform.forward, out hit, 1f, layerMask)) {
				listDirection.Add (-transform.forward);	
			}
			if (!Physics.Raycast (rayCastPosition, transform.right, out hit, 1f, layerMask)) {
				listDirection.Add (transform.right);	
			}
			if (!Physics.Raycast (rayCastPosition, -transform.right, out hit, 1f, layerMask)) {		
				listDirection.Add (-transform.right);	
			}
			if (listDirection.Count > 0) {
				int index = Random.Range (0, listDirection.Count);
				transform.forward = listDirection [index];								
				SetMove (true);
			}
		}
	}
	/// <summary>
	/// Sets the isMoving flag read by the inherited movement and plays the walk clip when moving or
	/// the idle clip otherwise.
	/// </summary>
	public void SetMove (bool move)
	{
		isMoving = move;
		if (isMoving)
			ani.Play ("walk");
		else
			ani.Play ("idle");
	}
}
