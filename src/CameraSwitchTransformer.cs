using UnityEngine;

public class CameraSwitchTransformer : MonoBehaviour {

	public GameObject MainCamera;
	public GameObject CarCamera;
	private bool toggle;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The first click turns the main camera on, since the flag starts false; after that each click
	/// swaps the two cameras.
	/// </summary>
	public void OnClick(){
	
		if (toggle == false) {

			MainCamera.SetActive (true);
			CarCamera.SetActive (false);
			toggle = true;
		}

		else {

			MainCamera.SetActive(false);
			CarCamera.SetActive (true);
			toggle = false;
		}
	}
}
