/*
 * Moves a rigidbody creature along its facing direction at Speed units per second while IsMoving
 * is set; Dead does nothing here and subclasses override it.
 */
using UnityEngine;

public class AnimalContrller : MyObjectController
{
	public float speed = 0f;
	public bool isMoving = false;

	// Use this for initialization
	void Start ()
	{
		isMoving = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (isMoving) {
			rigidbody.MovePosition (rigidbody.position + this.transform.forward * speed * Time.deltaTime);
		}
	}

	public override void  Dead ()
	{

	}

	public bool IsMoving {
		get { return isMoving; }
		set { isMoving = value; }
	}

	public float Speed {
		get { return speed; }
		set { speed = value; }
	}
}
