/*
 * Knocks this rigidbody upward and along target's facing when a Foot-tagged collider enters its
 * trigger during a kick. Start caches the CharacterScript found on ch. Update then copies its
 * currentState into robo each frame for the trigger check to read.
 */
using UnityEngine;

public class AddForce : MonoBehaviour {

	private Rigidbody rigi;
	public Transform target;
	public GameObject Hand;

	public float forward = 1000f;
	public float up = 2000f;

	public float TechnicalThrowTime = 2f;

	//Robot

	public GameObject ch;
	private CharacterScript character;
	public Megatron2AnimationStates robo;
	private Animator roboAnim;

	// Use this for initialization
	void Start () {
		rigi = GetComponent<Rigidbody> ();
		roboAnim = ch.GetComponent<Animator> ();
		character = roboAnim.gameObject.GetComponent<CharacterScript>();
	}
	
	// Update is called once per frame
	void Update () {

		robo = character.currentState;

	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Foot" && robo == Megatron2AnimationStates.Kick) {
			rigi.AddForce (Vector3.up * up);
			// The horizontal push follows target's forward, not this object's heading.
			rigi.AddForce (target.forward * forward);
		}
	}
}
