using UnityEngine;

public class DragonGrounded : MonoBehaviour {

	public float distToGround;

	// Use this for initialization
	void Start () {

		// Half the collider height, so the ray reaches from the centre to the bottom.
		distToGround = GetComponent<Collider>().bounds.extents.y;
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public bool isGrounded(){
	
		// The extra 0.5 lets slightly uneven ground still count as grounded.
		return Physics.Raycast(transform.position,-Vector3.up, distToGround + 0.5f);
	
	}
}
