/*
 * Runs one fixed sequence over a single scene from Scene.Build and prints one line per job. The
 * sequence runs frames through Scene.Run, calls the scripts' public methods directly, sends
 * touches and a collision as the physics would, and sets axis and key input. Nothing is rebuilt
 * between steps, so state carries forward: rigidbody velocities add up, pressed keys stay held,
 * and the robot and dragon share one Controls object.
 */
using System;
using UnityEngine;

// The start, the host's part: one short fixed run over the scene that uses each job once, sending
// what touches, keys and physics would, and prints what each job did.
public static class Program {

	static void Main () {

		Scene s = Scene.Build ();
		CharacterScript robot = s.robot;
		// One frame first, so every script has had Awake and Start before the kick.
		Scene.Run (0.1f);
		robot.KickAttack ();
		Scene.Run (0.1f);
		Scene.Touch (s.body, s.foot);
		Console.WriteLine ($"Kick: box velocity {s.body.GetComponent<Rigidbody> ().velocity}");

		s.cameraSwitch.OnClick ();
		bool first = s.cameraSwitch.MainCamera.activeSelf;
		s.cameraSwitch.OnClick ();
		Console.WriteLine ($"Cameras: main camera on after click 1 {first}, 2 {s.cameraSwitch.MainCamera.activeSelf}");

		// The frames since the build now total 5.1 s (0.1 + 0.1 + 4.9), inside the span the tip
		// test expects; 3 s more makes 8.1 s, past it.
		Scene.Run (4.9f);
		bool tip = s.tip.CameraTip.activeSelf;
		Scene.Run (3f);
		Console.WriteLine ($"Camera tip: shown at 5 s {tip}, 8 s {s.tip.CameraTip.activeSelf}");
		// The spawner's template keeps the Car tag and stays active, so one is taken off to count
		// the copies only.
		Console.WriteLine ($"Cars spawned in 8 s: {GameObject.FindGameObjectsWithTag ("Car").Length - 1}");

		ETCInput.SetAxis ("Vertical", 1f);
		Scene.Run (1f);
		ETCInput.SetAxis ("Vertical", 0f);
		Console.WriteLine ($"Stick up 1 s: robot at {robot.transform.position}, Speed {robot.GetComponent<Animator> ().GetFloat ("Speed")}");

		Input.SetKey ("x", true);
		Scene.Run (0.1f);
		bool transform = Scene.Playing (robot, "Transform");
		Input.SetKey ("space", true);
		Scene.Run (0.2f);
		// Read before JumpForce, since velocities only add up and the last y printed includes this
		// one.
		float y = robot.GetComponent<Rigidbody> ().velocity.y;
		robot.JumpForce ();
		Scene.Run (0.1f);
		Console.WriteLine ($"Keys: x plays Transform {transform}; space: Jump {robot.GetComponent<Animator> ().GetBool ("Jump")}, velocity y {y}; jump button: {robot.GetComponent<Rigidbody> ().velocity.y}");

		robot.PunchAttack ();
		bool punch = Scene.Playing (robot, "Punch");
		robot.PaticleFire ();
		Console.WriteLine ($"Attacks: Punch plays {punch}, ParticleFire plays {Scene.Playing (robot, "ParticleFire")}");

		robot.WeaponpanelON ();
		float frozen = Time.timeScale;
		robot.SwitchWeapon_Click (3);
		robot.particleEfect ();
		Scene.Run (1.9f);
		bool shown = robot.Particelon1.activeSelf;
		Scene.Run (3f);
		Console.WriteLine ($"Weapons: timeScale {frozen} on the panel; weapon 3: FireBtn {robot.FireBtn.activeSelf}, Particelon1 at 1.9 s {shown}, 4.9 s {robot.Particelon1.activeSelf}");

		Scene.Touch (robot, s.punch);
		robot.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = s.bullet });
		Console.WriteLine ($"Punch and bullet hit the robot: HitReaction {Scene.Playing (robot, "HitReaction")}, bar {robot.HealthBar.fillAmount:F2}");

		Scene.Touch (robot, s.water);
		bool splash = robot.par.isPlaying;
		Scene.Touch (robot, s.ground);
		Console.WriteLine ($"Water splash: in water {splash}, on ground {robot.par.isPlaying}");

		bool grounded = s.dragon.isFlying;
		s.dragon.transform.position = new Vector3 (5f, 4f, 5f);
		Scene.Run (0.2f);
		Console.WriteLine ($"Dragon isFlying: on the ground {grounded}, 2 up {s.dragon.dragonanim.GetBool ("isFlying")}");

		s.car.CarDamage (25f, Vector3.zero);
		float bar = s.car.HealthBar.fillAmount;
		s.car.CarDamage (75f, Vector3.zero);
		Console.WriteLine ($"Car: bar {bar} after 25, youLose after 100 {s.car.youLose.activeSelf}");

		Scene.Touch (s.dragon, s.enemyFoot);
		bar = s.dragon.HealthBar.fillAmount;
		// Bullets go on until the dragon's defeat turns off the Controls object it shares with the
		// robot.
		while (s.dragon.Controls.activeSelf)
			Scene.Touch (s.dragon, s.bullet);
		Scene.Run (3.1f);
		Console.WriteLine ($"Dragon: kicked to {s.dragon.GetComponent<Rigidbody> ().velocity}, bar {bar:F2}; bullets to 0: timeScale {Time.timeScale}, Youlose {s.dragon.Youlose.activeSelf}");
	}
}
