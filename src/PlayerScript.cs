using UnityEngine;

/// <summary>
/// Handles the player's death and the atomic power-up. Collisions only raise static flags, and the
/// work happens in Update.
/// </summary>
public class PlayerScript : MonoBehaviour {
	
	
	public GameObject explosion;

	public static bool power04;

	float powerTimer;

	public GameObject atomic;

	GameObject alsoDestroy;

	public static bool explode = false;

	public static bool turnParticle;

	public GameObject turnParticleEmitter;

	// Use this for initialization
	void Start () 
	{

		//Set atomic powerup initially to zero
		power04 = false;

		atomic.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () 
	{
		//Restart the turn particle emitter
		if(turnParticle == true)
		{
			// Turning the emitter off and on again restarts it, so the burst replays on every
			// turn.
			turnParticleEmitter.SetActive(false);

			turnParticleEmitter.SetActive(true);

			turnParticle = false;
		}


		if(explode == true)
		{
			// explode is cleared at once, so the sound, explosion and destroy run a single time.
			AudioManager.Instance.PlayFail();

			explode = false;

			Gameplay.collided = true;

			//Spawn Particle Effect when Player Dies
			Instantiate(explosion, transform.position, Quaternion.identity);

			//Find the white circle that follows the player
			alsoDestroy = GameObject.FindGameObjectWithTag("PlayerPathCircle");

			//Set atomic powerup initially to zero
			power04 = false;

			//Destroy the white circle that follows the player
			Destroy(alsoDestroy);

			//Destroys the player
			Destroy(gameObject);
		}

		//Make Green Circles that come from Power-up Abilities Spawn off the Player and Kill Enemies

		if(power04)
		{
			// Atomic mode lasts six seconds of frame time. A new pickup while it is active does
			// not reset the timer.
			powerTimer = powerTimer + Time.deltaTime;
			atomic.gameObject.SetActive(true);

			// The music cue starts one second before the power ends.
			if(powerTimer > 5f)
			{Gameplay.slowBackMusic = true;}


			if(powerTimer > 6f)
			{
				atomic.gameObject.SetActive(false);
				power04 = false;
				powerTimer = 0;}
		}


	}

	//Colisions Function When Player Hits Something
	void OnTriggerEnter(Collider other) 
	{
		//Hits Enemy
		if(other.gameObject.tag == "EnemyChar" && power04 == false)
		{
			//Make the Player Explode
			explode = true;

		}

		//Hits Wall
		if(other.gameObject.tag == "Walls")
		{
			//Make the Player Explode
			explode = true;

		}

		//If Hit Enemy During Power04
		if(other.gameObject.tag == "EnemyChar" && power04 == true)
		{
			//Destroy the enemy that the player collided with on contact
			Destroy(other.gameObject);

			//Show explosion when the enemy gets destroyed
			Instantiate(explosion, transform.position, Quaternion.identity);
		}

		 
	}


}
