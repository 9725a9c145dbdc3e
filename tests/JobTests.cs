/*
 * Checks each job end to end. Every test builds a fresh scene, runs frames, and drives the scripts
 * through their public methods, Scene.Touch, collision messages, joystick axes and keys. It then
 * asserts on components, active flags, Time.timeScale and the ad request count. Timings are
 * counted in frames of 0.1 s, so two asserts a frame or two apart bracket when a delayed change
 * lands.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A test a job, through the scripts as the scene joins them; one class, as the stand-in is static.
public class JobTests {

	[Fact]
	public void KickingFootPushesTheBodyUpAndAlongTheTargetOtherwiseNot () {
		Scene s = Scene.Build ();
		Rigidbody rigi = s.body.GetComponent<Rigidbody> ();
		// One frame first, so Awake and Start have run before any touch.
		Scene.Run (0.1f);
		Scene.Touch (s.body, s.foot);
		s.robot.PunchAttack ();
		Scene.Run (0.1f);
		Scene.Touch (s.body, s.foot);
		// A foot touching with no attack, or after a punch, leaves the box at rest.
		Assert.Equal (Vector3.zero, rigi.velocity);
		s.robot.KickAttack ();
		Scene.Run (0.1f);
		Scene.Touch (s.body, s.foot);
		// Rigidbody.AddForce adds straight to velocity here, so this is the kick's total force:
		// 2000 on y and 1000 on z.
		Assert.Equal (new Vector3 (0f, 2000f, 1000f), rigi.velocity);
	}

	[Fact]
	public void StickMovesTheRobotBySpeedAndTimeAndAtRestItStays () {
		Scene s = Scene.Build ();
		s.robot.transform.position = new Vector3 (10f, 0f, 0f);
		ETCInput.SetAxis ("Horizontal", 0.5f);
		ETCInput.SetAxis ("Vertical", 1f);
		Scene.Run (0.1f);
		// From x 10, axes 0.5 and 1 over one 0.1 s frame give 0.15 and 0.3, which is three units
		// per second for each unit of axis.
		Assert.Equal (new Vector3 (10.15f, 0f, 0.3f), s.robot.transform.position);
		Assert.Equal (1f, s.robot.GetComponent<Animator> ().GetFloat ("Speed"));
		Assert.Equal (1f, s.robot.GetComponent<Animator> ().GetFloat ("SpeedN"));
		ETCInput.SetAxis ("Horizontal", 0f);
		ETCInput.SetAxis ("Vertical", 0f);
		Scene.Run (0.1f);
		// With both axes back at 0, the robot stays where it was, with zero velocity.
		Assert.Equal (new Vector3 (10.15f, 0f, 0.3f), s.robot.transform.position);
		Assert.Equal (Vector3.zero, s.robot.GetComponent<Rigidbody> ().velocity);
	}

	[Fact]
	public void KeysTransformAndJumpAndTheJumpButtonPushesUpOnce () {
		Scene s = Scene.Build ();
		Rigidbody rigi = s.robot.GetComponent<Rigidbody> ();
		Input.SetKey ("x", true);
		Scene.Run (0.1f);
		Assert.True (Scene.Playing (s.robot, "Transform"));
		Input.SetKey ("space", true);
		Scene.Run (0.2f);
		Assert.True (s.robot.GetComponent<Animator> ().GetBool ("Jump"));
		// Space stays held over both frames, yet y is 1500, a single push. JumpForce adds one more
		// 1500, and with no gravity here nothing takes it off.
		Assert.Equal (1500f, rigi.velocity.y);
		s.robot.JumpForce ();
		Scene.Run (0.2f);
		Assert.Equal (3000f, rigi.velocity.y);
	}

	[Fact]
	public void CameraSwitchTurnsTheMainCameraOnThenSwaps () {
		Scene s = Scene.Build ();
		// The first click leaves the cameras as they start, main on and car off; the second swaps
		// them.
		s.cameraSwitch.OnClick ();
		Assert.True (s.cameraSwitch.MainCamera.activeSelf);
		Assert.False (s.cameraSwitch.CarCamera.activeSelf);
		s.cameraSwitch.OnClick ();
		Assert.False (s.cameraSwitch.MainCamera.activeSelf);
		Assert.True (s.cameraSwitch.CarCamera.activeSelf);
	}

	[Fact]
	public void CameraTipShowsFromFiveToEightSeconds () {
		Scene s = Scene.Build ();
		Scene.Run (4.9f);
		Assert.False (s.tip.CameraTip.activeSelf);
		Scene.Run (0.2f);
		Assert.True (s.tip.CameraTip.activeSelf);
		Scene.Run (3f);
		Assert.False (s.tip.CameraTip.activeSelf);
	}

	[Fact]
	public void DragonLosesHealthToFeetAndBulletsAndIsDefeatedAtZero () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		Scene.Touch (s.dragon, s.enemyFoot);
		// Foot and bullet each take 0.02 off the bar; 4 decimals absorb float error in the sums.
		Assert.Equal (0.98f, s.dragon.HealthBar.fillAmount, 4);
		// A kick 100 times the box's: 200000 on y and 100000 on z.
		Assert.Equal (new Vector3 (0f, 200000f, 100000f), s.dragon.GetComponent<Rigidbody> ().velocity);
		Scene.Touch (s.dragon, s.bullet);
		Assert.Equal (0.96f, s.dragon.HealthBar.fillAmount, 4);
		while (s.dragon.Controls.activeSelf)
			Scene.Touch (s.dragon, s.bullet);
		// One bullet past the defeat keeps the bar at 0 and, as the last assert shows, brings no
		// second ad request.
		Scene.Touch (s.dragon, s.bullet);
		Assert.Equal (0f, s.dragon.HealthBar.fillAmount, 4);
		Assert.True (s.dragon.GetComponent<AudioSource> ().isPlaying);
		Assert.True (s.dragon.GetComponent<ParticleSystem> ().isPlaying);
		Scene.Run (2.9f);
		Assert.Equal (1f, Time.timeScale);
		Scene.Run (0.2f);
		// The lose screen and timeScale 0 land between 2.9 and 3.1 s after the defeat.
		Assert.Equal (0f, Time.timeScale);
		Assert.True (s.dragon.Youlose.activeSelf);
		Assert.Equal (1, ChartboostSDK.Chartboost.requests);
	}

	[Fact]
	public void DragonFliesAboveHalfItsHeightAndHalfAUnit () {
		Scene s = Scene.Build ();
		Scene.Run (0.2f);
		Assert.False (s.dragon.isFlying);
		// The dragon started at 1.75; at 2.1 it flies, and at 1.9 it does not.
		s.dragon.transform.position = new Vector3 (5f, 2.1f, 5f);
		Scene.Run (0.2f);
		Assert.True (s.dragon.dragonanim.GetBool ("isFlying"));
		s.dragon.transform.position = new Vector3 (5f, 1.9f, 5f);
		Scene.Run (0.2f);
		Assert.False (s.dragon.dragonanim.GetBool ("isFlying"));
	}

	[Fact]
	public void CarBarFollowsHealthAndTheCarIsDefeatedAtZero () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		s.car.CarDamage (25f, Vector3.zero);
		// 25 damage leaves 0.75 and 75 more empties the bar, so 100 damage is a full bar; a later
		// hit asks for no second ad.
		Assert.Equal (0.75f, s.car.HealthBar.fillAmount);
		Assert.False (s.car.youLose.activeSelf);
		s.car.CarDamage (75f, Vector3.zero);
		Assert.Equal (0f, s.car.HealthBar.fillAmount);
		Assert.True (s.car.GetComponent<ParticleSystem> ().isPlaying);
		Assert.True (s.car.youLose.activeSelf);
		s.car.CarDamage (25f, Vector3.zero);
		Assert.Equal (1, ChartboostSDK.Chartboost.requests);
	}

	[Fact]
	public void CarsSpawnEverySpawnTimeAtASpawnPoint () {
		Scene s = Scene.Build ();
		Scene.Run (2.9f);
		Assert.Single (GameObject.FindGameObjectsWithTag ("Car"));
		Scene.Run (3.2f);
		// Copies join the scene after the template, so skipping the first leaves them; two by 6.1
		// s fits one copy every 3 s.
		GameObject[] copies = GameObject.FindGameObjectsWithTag ("Car").Skip (1).ToArray ();
		Assert.Equal (2, copies.Length);
		foreach (GameObject copy in copies)
			Assert.Contains (copy.transform.position, s.spawner.spawnPoints.Select (p => p.position));
	}

	[Fact]
	public void AttackButtonsPlayTheirStates () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		s.robot.PunchAttack ();
		// This is true at once, as the Animator here switches state on Play.
		Assert.True (Scene.Playing (s.robot, "Punch"));
		s.robot.PaticleFire ();
		Assert.True (Scene.Playing (s.robot, "ParticleFire"));
	}

	[Fact]
	public void JoystickWeaponsShowTheFireJoystick () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		s.robot.WeaponpanelON ();
		Assert.True (s.robot.WeaponPanel.activeSelf);
		// The panel stops the clock, and choosing a weapon starts it again.
		Assert.Equal (0f, Time.timeScale);
		s.robot.SwitchWeapon_Click (0);
		Assert.True (s.robot.fireJoystick.activeSelf);
		Assert.False (s.robot.FireBtn.activeSelf);
		Assert.False (s.robot.WeaponPanel.activeSelf);
		Assert.Equal (1f, Time.timeScale);
	}

	/// <summary>
	/// Weapon 1 shows Particelon for 1 s, weapon 3 shows Particelon1 for 3 s, and weapon 4 shows
	/// Particelon2 for 3.5 s.
	/// </summary>
	[Theory]
	[InlineData (1, 0, 1f)]
	[InlineData (3, 1, 3f)]
	[InlineData (4, 2, 3.5f)]
	public void FiredWeaponShowsItsEffectAfterTheDelayForItsTime (int weapon, int effectIndex, float shown) {
		Scene s = Scene.Build ();
		GameObject effect = new[] { s.robot.Particelon, s.robot.Particelon1, s.robot.Particelon2 }[effectIndex];
		Scene.Run (0.1f);
		s.robot.WeaponpanelON ();
		s.robot.SwitchWeapon_Click (weapon);
		Assert.True (s.robot.FireBtn.activeSelf);
		Assert.False (s.robot.fireJoystick.activeSelf);
		s.robot.particleEfect ();
		Assert.True (Scene.Playing (s.robot, "ParticleFire"));
		// Example for weapon 3: hidden 1.8 s after firing, shown at 1.9 s and still at 4.8 s,
		// hidden by 5 s.
		Scene.Run (1.8f);
		Assert.False (effect.activeSelf);
		Scene.Run (0.1f);
		Assert.True (effect.activeSelf);
		Scene.Run (shown - 0.1f);
		Assert.True (effect.activeSelf);
		Scene.Run (0.2f);
		Assert.False (effect.activeSelf);
	}

	[Fact]
	public void RobotLosesHealthToPunchesAndBulletsAndIsDefeatedAtZero () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		Scene.Touch (s.robot, s.punch);
		Assert.True (Scene.Playing (s.robot, "HitReaction"));
		Assert.True (s.robot.GetComponent<AudioSource> ().isPlaying);
		Assert.Equal (0.9f, s.robot.HealthBar.fillAmount, 4);
		for (int i = 0; i < 10; i++) {
			// The punch and nine bullets each take 0.1, so Controls is on before bullets one to
			// nine and off before the tenth.
			Assert.Equal (i < 9, s.robot.Controls.activeSelf);
			s.robot.gameObject.SendMessage ("OnCollisionEnter", new Collision { gameObject = s.bullet });
		}
		Assert.Equal (0f, s.robot.HealthBar.fillAmount, 4);
		Assert.True (Scene.Playing (s.robot, "Death"));
		Assert.False (s.robot.Controls.activeSelf);
		// As with the dragon, YouLose shows between 2.9 and 3.1 s after the defeat.
		Scene.Run (2.9f);
		Assert.False (s.robot.YouLose.activeSelf);
		Scene.Run (0.2f);
		Assert.True (s.robot.YouLose.activeSelf);
		Assert.Equal (0f, Time.timeScale);
		Assert.Equal (1, ChartboostSDK.Chartboost.requests);
	}

	[Fact]
	public void WaterStartsTheSplashAndGroundStopsIt () {
		Scene s = Scene.Build ();
		Scene.Run (0.1f);
		Scene.Touch (s.robot, s.water);
		// par is read straight after each touch, with no frame between.
		Assert.True (s.robot.par.isPlaying);
		Scene.Touch (s.robot, s.ground);
		Assert.False (s.robot.par.isPlaying);
	}
}
