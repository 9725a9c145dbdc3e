using UnityEngine;

public class CarSpawn : MonoBehaviour {

	public GameObject car;
	public Transform[] spawnPoints;
	public float spawnTime = 3f;

	// Use this for initialization
	void Start () {
	
		// First spawn comes after spawnTime seconds, then one every spawnTime seconds.
		InvokeRepeating ("Spawn", spawnTime, spawnTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Spawn(){
	
		// The integer overload excludes the upper bound, so the index stays in range; an empty
		// array would throw.
		int spawnerIndex = Random.Range (0, spawnPoints.Length);

		Instantiate (car, spawnPoints [spawnerIndex].position, spawnPoints [spawnerIndex].rotation);

	}
}
