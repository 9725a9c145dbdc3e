/*
 * Tracks the car's health from 1 down to 0, with the health bar fill going down by the same
 * amounts. It also sets the dragon animator's isFlying flag from a ground raycast. EFoot trigger
 * hits knock the car back and cost 0.02, and Bullet trigger hits cost 0.02 alone. At zero health
 * it plays sound and particles and hides the controls. Three seconds later it shows an
 * interstitial ad, freezes time and shows the lose screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarDamage : MonoBehaviour {

	public AudioSource audi;

	public GameObject Youlose;
	public GameObject Controls;

	public Image HealthBar;
	Vector3 hitpoint;

	private float startingHealth = 1f;
	private float attackDamage = 0.1f;

	private float currentHealth;

	private Rigidbody rigi;
	public Transform target;
	private EnemyScript enemy;
	public Megatron2AnimationStates robo;
	public EnemyAnimationScript enem;
	private Animator roboAnim;

	private bool damaged;
	private bool isDead;
	private ParticleSystem par;

	public DragonGrounded isgrounded;
	public bool isFlying;
	public Animator dragonanim;

	public float forward = 100000f;
	public float up = 200000f;
	public float TechnicalThrowTime = 2f;

	// Use this for initialization
	void Awake () {
	
		// Set in Awake so health is full before Start runs or any trigger arrives.
		currentHealth = startingHealth;

	}

	void Start () {
		par = GetComponent<ParticleSystem>();
		audi = GetComponent<AudioSource>();
		rigi = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {

		if(isgrounded.isGrounded() == true){
		
			isFlying = false;
		}
		
		else{
			isFlying = true;
		}
	}

	void FixedUpdate(){
	
		dragonanim.SetBool("isFlying", isFlying);
	
	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "EFoot") {
			rigi.AddForce (Vector3.up * up);
			rigi.AddForce (target.forward * forward);
			TakeDamage (0.02f, hitpoint);
		}

		if (col.gameObject.tag == "Bullet") {
			TakeDamage (0.02f, hitpoint);
		}
	}

	public void TakeDamage(float amount, Vector3 hitpoint){

		damaged = true;
		currentHealth -= amount;
		HealthBar.fillAmount -= amount;
		// isDead stops later hits from starting the death sequence again, so StopTime is queued
		// only once.
		if (currentHealth <= 0f && !isDead) {

			isDead = true;
			audi.Play();
			par.Play();
			Controls.SetActive(false);
			Invoke("StopTime", 3f);
		}

	}

	void StopTime(){

		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		Time.timeScale = 0f;
		Youlose.SetActive (true);

	}
}
