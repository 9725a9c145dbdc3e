/*
 * Keeps a health pool of 100 and shows the remaining fraction on the health bar. When CarDamage
 * brings the fraction to 0 or below, it shows an ad, plays particles and shows the lose screen,
 * once only.
 */
using UnityEngine;
using UnityEngine.UI;


public class CarScript : MonoBehaviour {

	public Image HealthBar;
	public GameObject youLose;
	private ParticleSystem par;

	private float health = 100f;
	private float cur_health;
	private float passingHealth;
	private bool isDead;

	// Use this for initialization
	void Start () {

		cur_health = health;
		par = GetComponent<ParticleSystem> ();
	
	}
	
	// Update is called once per frame
	void Update () {

	
	}

	public void CarDamage(float amount, Vector3 hitpoint){
	
		cur_health -= amount;
		// Example: 25 damage from full gives 75 / 100 = 0.75 fill.
		float healthFraction = (cur_health / health);
		Debug.Log (healthFraction);
		if (healthFraction <= 0 && !isDead) {
		
			isDead = true;
			ChartboostSDK.Chartboost.showInterstitial (ChartboostSDK.CBLocation.Default);
			par.Play();
			youLose.SetActive(true);
		}

		HealthBarControl (healthFraction);
	}

	public void HealthBarControl( float myHealth ){
	
		HealthBar.fillAmount = myHealth;
	
	}
}
