/*
 * Runs a bomb that explodes after TimeToDestroy seconds, or earlier when any object with a
 * MyObjectController not tagged player touches it. Dead guards with isActive so the IDDead
 * coroutine starts once. IDDead plays a sound and effect, hides the model, and sweeps the four
 * world axes in turn. On each axis a ray on one layer mask finds the first blocker within level
 * units, which sets the flame length and the fire-ball prefab index. A second mask then finds
 * every object along that length and calls its Dead. At the end one bomb is returned to
 * InputController's count, capped at NumberBomb.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(AudioSource))]
public class BombController : MyObjectController
{
	
	public float TimeToDestroy = 5f;
	public Transform effect = null;
	public Transform fireEffect = null;
	public Transform[] FireBallEffect;
	public Transform Model = null;
	public int level = 1;
	public int rowIndex = 0;
	public int colIndex = 0;
	bool isActive = true;

	public AudioClip audioClip;

	// Use this for initialization
	void Start ()
	{
		isActive = true;
		// The timer goes through Dead, so a bomb already set off by contact is not exploded a
		// second time.
		StartCoroutine (IEDestroyEffect (TimeToDestroy));
	}

	IEnumerator IEDestroyEffect (float timeDelay)
	{
		yield return new WaitForSeconds (timeDelay);
		
		Dead ();

		yield break;
	}

	IEnumerator IDDead ()
	{
		audio.PlayOneShot (audioClip, 1f);
		
		//add effect one dead
		Transform destroyEffect = Instantiate (effect, transform.position, Quaternion.identity) as Transform;
		Destroy (destroyEffect.gameObject, 3f);

		// Waits a tenth of a second after the sound and effect start before hiding the model and
		// disabling this bomb's box collider.
		yield return new WaitForSeconds (0.1f);
		Model.gameObject.SetActive (false);

		gameObject.GetComponent<BoxCollider> ().enabled = false;

		Vector3 centerPoint = transform.position;
		// All sweep rays start at height 1, not at the bomb's own height.
		centerPoint.y = 1f;

		int layerMask = 768;
		int layerMaskPlayer = 35840;

		float dim = 0f;

		//check o phia trc
		RaycastHit hitForward;
		// The forward ray reaches at most level units. For example, with level 3 and a brick at
		// hit distance 2.5, range is RoundToInt(2.0) = 2, so FireBallEffect[2] spawns and the
		// brick's Dead runs. A stone at the same distance gives range 1, so the flame stops one
		// cell earlier.
		if (Physics.Raycast (centerPoint, Vector3.forward, out hitForward, 1f * level, layerMask)) {
			Debug.Log ("forward: hitForward.distance " + hitForward.distance);
			int range = Mathf.RoundToInt (hitForward.distance - 0.5f);
			if (hitForward.transform.gameObject.tag == "stone") {
				range--;
			}
			Debug.Log ("Range " + range);
			// The clamp keeps the index inside FireBallEffect, which needs at least level entries.
			// A value of -1 means no flame in this direction; a stone at hit distance 0.5 gives 0
			// - 1 = -1.
			range = Mathf.Clamp (range, -1, level - 1);
			if (range >= 0 && range < level) {
				Transform fire1 = Instantiate (FireBallEffect [range], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
				fire1.forward = Vector3.forward;
				Destroy (fire1.gameObject, 1f);
			}
						
			if (hitForward.transform.gameObject.tag == "brick") {
				hitForward.transform.gameObject.GetComponent<BrickController> ().Dead ();
			}

			// dim is the length of the character sweep below; a range of 0 or -1 skips that sweep.
			dim = range;
		} else {
			// With nothing blocking within level units, the longest flame is used and the full
			// level length is swept.
			Transform fire1 = Instantiate (FireBallEffect [level - 1], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
			fire1.forward = Vector3.forward;
			
			Destroy (fire1.gameObject, 1f);
			
			dim = level;
		}
		if (dim > 0) {	
			// RaycastAll returns every hit on the second mask up to dim, so several objects in one
			// line all have Dead called. Each hit object is expected to carry a
			// MyObjectController.
			RaycastHit[] listHit = Physics.RaycastAll (centerPoint, Vector3.forward, dim, layerMaskPlayer);
			if (listHit.Length > 0) {
				foreach (RaycastHit hit in listHit) {
					hit.transform.gameObject.GetComponent<MyObjectController> ().Dead ();
				}
			}
		}
		//check o phia sau
		RaycastHit hitBack;
		// The back, left and right passes repeat the forward logic on their own axis, and each
		// pass overwrites dim.
		if (Physics.Raycast (centerPoint, Vector3.back, out hitBack, 1f * level, layerMask)) {
			int range = Mathf.RoundToInt (hitBack.distance - 0.5f);
			if (hitBack.transform.gameObject.tag == "stone") {
				range--;
			}
			range = Mathf.Clamp (range, -1, level - 1);
			if (range >= 0 && range < level) {
				Transform fire2 = Instantiate (FireBallEffect [range], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
				fire2.forward = Vector3.back;
				Destroy (fire2.gameObject, 1f);
			}
						
			if (hitBack.transform.gameObject.tag == "brick") {
				hitBack.transform.gameObject.GetComponent<BrickController> ().Dead ();
			}
			dim = range;
		} else {
			Transform fire2 = Instantiate (FireBallEffect [level - 1], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
			fire2.forward = Vector3.back;
			
			Destroy (fire2.gameObject, 1f);

			dim = level;
		}
		if (dim > 0) {
			RaycastHit[] listHit = Physics.RaycastAll (centerPoint, Vector3.back, dim, layerMaskPlayer);
			if (listHit.Length > 0) {
				foreach (RaycastHit hit in listHit) {
					hit.transform.gameObject.GetComponent<MyObjectController> ().Dead ();
				}
			}
		}
		//check o phia ben trai
		RaycastHit hitLeft;
		if (Physics.Raycast (centerPoint, Vector3.left, out hitLeft, 1f * level, layerMask)) {
			int range = Mathf.RoundToInt (hitLeft.distance - 0.5f);
			if (hitLeft.transform.gameObject.tag == "stone") {
				range--;
			}
			range = Mathf.Clamp (range, -1, level - 1);
			if (range >= 0 && range < level) {
				Debug.Log ("Range " + range);
				Transform fire3 = Instantiate (FireBallEffect [range], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
				fire3.forward = Vector3.left;
				Destroy (fire3.gameObject, 1f);
			}
						
			if (hitLeft.transform.gameObject.tag == "brick") {
				hitLeft.transform.gameObject.GetComponent<BrickController> ().Dead ();
			}
			dim = range;
		} else {
			Transform fire3 = Instantiate (FireBallEffect [level - 1], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
			fire3.forward = Vector3.left;
			
			Destroy (fire3.gameObject, 1f);
			dim = level;
		}
		if (dim > 0) {	
			RaycastHit[] listHit = Physics.RaycastAll (centerPoint, Vector3.left, dim, layerMaskPlayer);
			if (listHit.Length > 0) {
				foreach (RaycastHit hit in listHit) {
					hit.transform.gameObject.GetComponent<MyObjectController> ().Dead ();
				}
			}
		}
		//check o phia ben phai
		RaycastHit hitRight;
		if (Physics.Raycast (centerPoint, Vector3.right, out hitRight, 1f * level, layerMask)) {
			int range = Mathf.RoundToInt (hitRight.distance - 0.5f);
			if (hitRight.transform.gameObject.tag == "stone") {
				range--;
			}
			range = Mathf.Clamp (range, -1, level - 1);
			if (range >= 0 && range < level) {
				Transform fire4 = Instantiate (FireBallEffect [range], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
				fire4.forward = Vector3.right;
				Destroy (fire4.gameObject, 1f);
			}
						
			if (hitRight.transform.gameObject.tag == "brick") {
				hitRight.transform.gameObject.GetComponent<BrickController> ().Dead ();
			}
			dim = range;
		} else {
			Transform fire4 = Instantiate (FireBallEffect [level - 1], transform.position + Vector3.up * 0f, Quaternion.identity) as Transform;
			fire4.forward = Vector3.right;
			
			Destroy (fire4.gameObject, 1f);
			dim = level;
		}
		if (dim > 0) {	
			RaycastHit[] listHit = Physics.RaycastAll (centerPoint, Vector3.right, dim, layerMaskPlayer);
			if (listHit.Length > 0) {
				foreach (RaycastHit hit in listHit) {
					hit.transform.gameObject.GetComponent<MyObjectController> ().Dead ();
				}
			}
		}
		
		// The bomb object stays for 3 s after the blast before removal.
		Destroy (this.gameObject, 3f);
		// Returns one bomb slot, capped at NumberBomb. With NumberBomb 2 and MaxBombNumber already
		// 2, the increment gives 3 and the cap sets it back to 2.
		InputController.MaxBombNumber++;
		if (InputController.MaxBombNumber > InputController.NumberBomb) {
			InputController.MaxBombNumber = InputController.NumberBomb;
		}
		yield break;
	}

	public override void Dead ()
	{
		// After the first call, later calls from the timer, collisions or any other caller do
		// nothing, so the blast and the slot return happen once.
		if (isActive) {
			isActive = false;
			// Turns off fireEffect before the explosion coroutine starts.
			this.fireEffect.gameObject.SetActive (false);
			StartCoroutine (IDDead ());
		}
	}

	void OnCollisionEnter (Collision collision)
	{
		// Contact with any object that has a MyObjectController sets the bomb off early, unless
		// the object is tagged player.
		if (collision.gameObject.GetComponent<MyObjectController> () != null && collision.gameObject.tag != "player") {
			Dead ();
		}
	}
	void OnTriggerEnter (Collider other)
	{
		// Trigger contacts follow the same rule as collisions.
		if (other.gameObject.GetComponent<MyObjectController> () != null && other.gameObject.tag != "player") {
			Dead ();
		}
	}
}
