/*
 * Builds the scene that the example and the tests share, then lets them drive it. Build clears the
 * engine's static state, makes every object, adds the scripts with the components they read and
 * wires their public fields. No script code runs until the first Run, whose frame calls Awake and
 * Start. After that, Run steps 0.1 s frames, Playing reads the Animator's last played state, and
 * Touch delivers OnTriggerEnter directly, with no check of positions.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the engine would load it: each script on its object, its fields
/// wired as the Inspector would, and the tagged objects whose touches the physics sends.
/// </summary>
public class Scene {

	public CharacterScript robot;
	public AddForce body;
	public CarScript car;
	public CarDamage dragon;
	public CarSpawn spawner;
	public CameraSwitchTransformer cameraSwitch;
	public CarCameraInfoTip tip;
	public GameObject foot, enemyFoot, punch, bullet, water, ground;

	// Builds it in an empty scene at timeScale 1; the scripts start on the first frame.
	public static Scene Build () {

		// The scene list, timers, clock, held keys, axes and ad count are static, so without this
		// each build would add to the one before.
		Engine.Clear ();
		Scene s = new Scene ();
		// One Controls and one YouLose object serve both the robot and the dragon, so whatever one
		// script does to them the other sees.
		GameObject controls = new GameObject ("Controls"), youLose = Hidden ("YouLose");

		GameObject en = new GameObject ("Enemy");
		en.AddComponent<Animator> ();
		en.AddComponent<EnemyScript> ();

		s.robot = Add<CharacterScript> ("MegatronX");
		s.robot.gameObject.AddComponent<Rigidbody> ();
		s.robot.en = en;
		s.robot.HealthBar = new GameObject ("Robot HealthBar").AddComponent<Image> ();
		s.robot.Controls = controls;
		s.robot.YouLose = youLose;
		s.robot.FireBtn = Hidden ("FireBtn");
		s.robot.fireJoystick = new GameObject ("fireJoystick");
		s.robot.WeaponPanel = Hidden ("WeaponPanel");
		s.robot.Particelon = Hidden ("Particelon");
		s.robot.Particelon1 = Hidden ("Particelon1");
		s.robot.Particelon2 = Hidden ("Particelon2");

		s.body = new GameObject ("Box").AddComponent<AddForce> ();
		s.body.gameObject.AddComponent<Rigidbody> ();
		s.body.transform.position = new Vector3 (0f, 0f, 2f);
		s.body.target = s.robot.transform;
		s.body.ch = s.robot.gameObject;

		s.car = new GameObject ("Car").AddComponent<CarScript> ();
		s.car.gameObject.AddComponent<ParticleSystem> ();
		s.car.HealthBar = new GameObject ("Car HealthBar").AddComponent<Image> ();
		s.car.youLose = Hidden ("Car YouLose");

		// Centred at the origin, the ground spans y -0.5 to 0.5 and x and z -50 to 50, lying under
		// the dragon placed next.
		s.ground = Touching ("Ground", "Ground");
		s.ground.GetComponent<Collider> ().size = new Vector3 (100f, 1f, 100f);
		s.dragon = Add<CarDamage> ("Dragon");
		// With its 2-unit box, the dragon spans y 0.75 to 2.75 here.
		s.dragon.transform.position = new Vector3 (5f, 1.75f, 5f);
		s.dragon.gameObject.AddComponent<Rigidbody> ();
		s.dragon.gameObject.AddComponent<Collider> ().size = new Vector3 (2f, 2f, 2f);
		s.dragon.HealthBar = new GameObject ("Dragon HealthBar").AddComponent<Image> ();
		s.dragon.Controls = controls;
		s.dragon.Youlose = youLose;
		s.dragon.target = en.transform;
		s.dragon.isgrounded = s.dragon.gameObject.AddComponent<DragonGrounded> ();
		s.dragon.dragonanim = s.dragon.GetComponent<Animator> ();

		s.spawner = new GameObject ("CarSpawn").AddComponent<CarSpawn> ();
		// The template stays active with its Car tag, so tag searches list it ahead of every copy.
		s.spawner.car = new GameObject ("Traffic Car") { tag = "Car" };
		s.spawner.spawnPoints = new Transform[] { new GameObject ("Spawn A").transform, new GameObject ("Spawn B").transform };
		s.spawner.spawnPoints[0].position = new Vector3 (-20f, 0f, 40f);
		s.spawner.spawnPoints[1].position = new Vector3 (20f, 0f, 40f);

		s.cameraSwitch = new GameObject ("Camera Button").AddComponent<CameraSwitchTransformer> ();
		s.cameraSwitch.MainCamera = new GameObject ("Main Camera");
		s.cameraSwitch.CarCamera = Hidden ("Car Camera");
		s.tip = new GameObject ("Tip").AddComponent<CarCameraInfoTip> ();
		s.tip.CameraTip = Hidden ("CameraTip");

		s.foot = Touching ("Foot", "Foot");
		s.enemyFoot = Touching ("Enemy Foot", "EFoot");
		s.punch = Touching ("Enemy Fist", "EPunch");
		s.bullet = Touching ("Bullet", "Bullet");
		s.water = Touching ("Water", "Water");
		return s;
	}

	// A script on an object with an Animator, an AudioSource and a ParticleSystem.
	static T Add<T> (string name) where T : Component, new () {
		GameObject o = new GameObject (name);
		o.AddComponent<Animator> ();
		o.AddComponent<AudioSource> ();
		o.AddComponent<ParticleSystem> ();
		return o.AddComponent<T> ();
	}

	/// <summary>
	/// Inactive objects get no Awake, Start or Update from Engine.Frame and are skipped by Find,
	/// tag searches and Raycast.
	/// </summary>
	static GameObject Hidden (string name) {
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	static GameObject Touching (string name, string tag) {
		GameObject o = new GameObject (name) { tag = tag };
		o.AddComponent<Collider> ();
		return o;
	}

	// Runs frames of a tenth of a second for the given time.
	public static void Run (float seconds) {
		// Rounding keeps float error in seconds * 10 from dropping or adding a frame: 2.9 gives 29
		// frames. The clock moves 0.1 s per frame only at timeScale 1.
		for (int i = 0; i < System.Math.Round (seconds * 10f); i++)
			Engine.Frame (0.1f);
	}

	public static bool Playing (Component script, string state) {
		return script.GetComponent<Animator> ().GetCurrentAnimatorStateInfo (0).IsName (state);
	}

	public static void Touch (MonoBehaviour script, GameObject other) {
		// Every script on the object gets OnTriggerEnter with the other object's collider,
		// wherever the two stand.
		script.gameObject.SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
	}
}
