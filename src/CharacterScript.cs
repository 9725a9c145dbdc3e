/*
 * Drives the player robot: movement, jumping, kicks and punches, weapon choice, particle attacks
 * and health. FixedUpdate reads joystick axes to move the rigidbody and feed the Animator, and it
 * also uses the jump flag that Update sets. Update mirrors the Animator's Kick state into
 * currentState so other scripts can read it. Weapon buttons set switchWeapon and pause or resume
 * time, and shoot reads that value to start a delayed particle effect that switches itself off
 * later. EPunch triggers and Bullet collisions cost health, and at zero the robot dies and the
 * lose screen follows.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour {

	public float h;
	public float v;

	public GameObject Particelon;
	public GameObject Particelon1;
	public GameObject Particelon2;

	public GameObject FireBtn;
	public GameObject fireJoystick;
	public GameObject WeaponPanel;

	public ParticleSystem par;

	public Collider Child;
	public Collision child2;

	public AudioSource WalkkingSOund;

	public GameObject Controls;
	public GameObject YouLose;

	Vector3 hitpoint;

	public Image HealthBar;

	public float speed = 3f;
	public float startingHealth = 1f;
	public float jumpForce = 1500f;

	Vector3 moveDirection = Vector3.zero;
	Vector3 forward = Vector3.zero;
	Vector3 right = Vector3.zero;
	private float attackDamage = 0.1f;

	Vector3 lastPosition = Vector3.zero;
	Vector3 moveDirection1 = Vector3.zero;
	public float var;
	public float har;

	public GameObject Water;

	public bool isGrounded;
	public GameObject leg;

	private Rigidbody rigi;
	private Vector3 Movement;
	private Animator anim;

	public Megatron2AnimationStates currentState;

	public float currentHealth;
	public Slider healthSlider;

	public Animator EnemyAnimator;
	public EnemyAnimationScript enemy;
	private EnemyScript enemyScript;

	public GameObject en;

	bool damaged;
	bool isDead;
	bool jump;

	AudioSource audi;

	private int wp;
	public int switchWeapon;

	void Start () {

		rigi = GetComponent<Rigidbody> ();
		anim = GetComponent<Animator> ();
		EnemyAnimator = en.GetComponent<Animator> ();
		enemyScript = EnemyAnimator.gameObject.GetComponent<EnemyScript> ();

		audi = GetComponent<AudioSource> ();

		par = GetComponent<ParticleSystem>();

	}

	public void particleEfect () {

		// Plays the fire animation and starts the weapon's delayed effect together; PaticleFire
		// plays only the animation.
		anim.Play ("ParticleFire");
		shoot ();
	
	}

	public void shoot () {
		
		// The weapon number comes from the object named MegatronX, not necessarily from this
		// instance, so an object with that name must exist in the scene.
		wp = GameObject.Find ("MegatronX").GetComponent<CharacterScript>().switchWeapon;

		// Weapon 1 shows Particelon, 3 shows Particelon1 and 4 shows Particelon2; weapons 0 and 2
		// start no effect.
		if (wp == 1) {
						
			StartCoroutine (particleFire ());

		
		}
		if (wp == 3) {
			StartCoroutine (particleFire1 ());
		}
		else if (wp == 4) {
			StartCoroutine (particleFire2 ());
		}

	}

	public void shoot1 () {
		
		Particelon.SetActive (true);

		StartCoroutine (particleDestroy ());
	
	}

	IEnumerator particleDestroy1 () {
	
		yield return new WaitForSeconds (3f);
		Particelon1.SetActive (false);

	}

	IEnumerator particleDestroy () {
	
		yield return new WaitForSeconds (1f);
		Particelon.SetActive (false);


	}

	IEnumerator particleDestroy2 () {
	
		yield return new WaitForSeconds (3.5f);
		Particelon2.SetActive (false);

	}
	

	public void shoot2 () {
		
		Particelon1.SetActive (true);

		StartCoroutine (particleDestroy1 ());
	
	}

	public void shoot3 () {
		
		Particelon2.SetActive (true);

		StartCoroutine (particleDestroy2 ());
	
	}

	/// <summary>
	/// Each fire coroutine waits 1.85 s before showing its effect. The effect then stays on for 1
	/// s, 3 s or 3.5 s, so weapon 1's effect ends 2.85 s after the shot.
	/// </summary>
	IEnumerator particleFire () {
		
		yield return new WaitForSeconds (1.85f);
		shoot1 ();
	}

	IEnumerator particleFire1() {
		
		yield return new WaitForSeconds (1.85f);
		shoot2 ();

	}

	IEnumerator particleFire2() {
		
		yield return new WaitForSeconds (1.85f);
		shoot3 ();

	}

	/// <summary>
	/// Each value from 0 to 4 closes the panel and resumes time. Values 1, 3 and 4 show the fire
	/// button, while 0 and 2 show the joystick. Any other value leaves switchWeapon, the panel and
	/// the paused time as they were.
	/// </summary>
	public void SwitchWeapon_Click(int a){
	
		if (a == 0) {

			switchWeapon = a;
			FireBtn.SetActive(false);
			fireJoystick.SetActive(true);
			WeaponPanel.SetActive(false);
			Time.timeScale = 1f;
		}

		else if (a == 1) {

			switchWeapon = a;
			FireBtn.SetActive(true);
			fireJoystick.SetActive(false);
			WeaponPanel.SetActive(false);
			Time.timeScale = 1f;
		}
		
		else if (a == 2) {

			switchWeapon = a;
			FireBtn.SetActive(false);
			fireJoystick.SetActive(true);
			WeaponPanel.SetActive(false);
			Time.timeScale = 1f;
		}

		else if (a == 3) {

			switchWeapon = a;
			FireBtn.SetActive(true);
			fireJoystick.SetActive(false);
			WeaponPanel.SetActive(false);
			Time.timeScale = 1f;
		}

		else if (a == 4) {

			switchWeapon = a;
			FireBtn.SetActive(true);
			fireJoystick.SetActive(false);
			WeaponPanel.SetActive(false);
			Time.timeScale = 1f;
		}
	
	}

	/// <summary>
	/// With timeScale at 0, any pending WaitForSeconds in the particle coroutines also holds,
	/// because it counts scaled time, until a weapon is picked.
	/// </summary>
	public void WeaponpanelON () {
	
		WeaponPanel.SetActive (true);
		Time.timeScale = 0f;
	}
	

	public void PaticleFire () {

		anim.Play ("ParticleFire");

	}

	void Awake(){
	
		// Set in Awake so TakeDamage has a starting value before any hit arrives.
		currentHealth = startingHealth;


	}
	
	// Update is called once per frame
	void Update () {

	har = speed;
		// The OR keeps a press from being lost when FixedUpdate does not run between two frames;
		// only FixedUpdate clears it.
		jump |= Input.GetKeyDown ("space");
		// Follows the robot's own Animator, so AddForce sees a kick while it plays.
		currentState = anim.GetCurrentAnimatorStateInfo (0).IsName ("Kick") ? Megatron2AnimationStates.Kick : Megatron2AnimationStates.Idle;
		
	}

	void LateUpdate(){

	}

	void FixedUpdate () {
		
		// Both axes come from the on-screen joystick. v drives both Speed and SpeedN, while h only
		// moves the body.
		h = ETCInput.GetAxis ("Horizontal");
		v = ETCInput.GetAxis ("Vertical");

		anim.SetFloat("Speed", v);
		anim.SetFloat("SpeedN", v);
		

		move (h, v);

	
		if (Input.GetKey ("x")) {
		
			anim.Play ("Transform");
		
		}

		if (Input.GetKey ("c")) {
		
			Debug.Log ("Jumping");
			// JumpForce runs after move in this step, so its push is applied by the next step's
			// move, and holding c queues a push every step.
			JumpForce ();
		
		}

		// A press read in Update jumps on the next physics step.
		if (jump) {

			jump = false;
			anim.SetBool ("Jump", true);

			// Space pushes along the robot's local up, while the c key pushes along world y.
			rigi.AddForce (transform.up * jumpForce);
		
		}
	
	}

	public void JumpForce () {
	
		// move pushes the body up by it on the next physics step.
		moveDirection1.y = jumpForce;
	}

	public void KickAttack () {
	
		anim.Play ("Kick");

	}

	public void PunchAttack () {
	
		anim.Play ("Punch");

	}

	void move (float h,float v) {
		
		
		Movement.Set (h, 0f, v);
		// Inside FixedUpdate, deltaTime is the fixed step: with speed 3, full input and a 0.02 s
		// step, the body moves 0.06 units per step along world axes, whichever way it faces.
		Movement = Movement * Time.deltaTime * speed;
		// Moves the body to its next position, by the input alone.
		rigi.MovePosition (transform.position + Movement);
		// A jump set by JumpForce is handed on once.
		rigi.AddForce (moveDirection1);
		moveDirection1 = Vector3.zero;
	}
	
	 void Animating(float h, float v){

		anim.SetFloat ("Speed", v);


	}

	/// <summary>
	/// Health and the bar fill both run from 1 to 0, so a hit of 0.1 removes 0.1 from both.
	/// </summary>
	public void TakeDamage(float amount, Vector3 hitpoint){

		damaged = true;
		currentHealth -= amount;
		HealthBar.fillAmount -= amount;
		if (currentHealth <= 0f && !isDead) {

			isDead = true;
			// isDead keeps Death and the delayed Wait from being started again by later hits.
			anim.Play("Death");
			Controls.SetActive(false);
			Invoke("Wait", 3f);
		}
		
	}

	void Wait () {

		// Invoke counts scaled time, so the 3 s delay runs out first and time is frozen only here.
		ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
		YouLose.SetActive (true);
		Time.timeScale = 0f;
	
	}

	void OnTriggerEnter(Collider col){

		// Each EPunch hit plays the reaction and sound and takes attackDamage (0.1) off the 1.0
		// starting health.
		if (col.gameObject.tag == "EPunch") {

			anim.Play("HitReaction");
			audi.Play();

			TakeDamage(attackDamage,hitpoint);

		}

		// Water starts the particle system and Ground stops it, each on entering that trigger
		// volume.
		if (col.gameObject.tag == "Water") {

			par.Play();
		
		}

		if (col.gameObject.tag == "Ground") {
			
			par.Stop();
			
		}

	}

	void OnCollisionEnter(Collision col){

		// Bullets are handled here as solid collisions, unlike EPunch hits, which are only seen as
		// triggers.
		if (col.gameObject.tag == "Bullet") {

			TakeDamage(attackDamage,hitpoint);
			
		}

	}
}
