using UnityEngine;

public class explosionSpawner : MonoBehaviour {

	public GameObject explosion; 

	float timer;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Wait a random time between spawns
		timer = timer + Time.deltaTime;

		// The limit is drawn anew each frame, so the wait always falls between 1 and 6.5 seconds,
		// but not evenly.
		if(timer > Random.Range(1f, 6.5f))
		{
			// Integer arguments pick the int overload, so x is a whole number.
			float randomX = Random.Range(2, -2);

			float randomY = Random.Range(3.5f, -3.5f);

			//Spawn Explosion at a Random Position
			Instantiate(explosion, new Vector3(randomX, randomY, 0), Quaternion.identity);

			timer = 0;
		}
	
	}
}
