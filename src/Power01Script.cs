using UnityEngine;

/// <summary>
/// Slides a power-up across the screen from a random side and applies its effect according to the
/// object's own tag.
/// </summary>
public class Power01Script : MonoBehaviour 
{
	GameObject point;

	public GameObject explosion;

	public GameObject timerParticle;

	//Choose Left and Right Spawn
	int chooseSpawn;
	
	bool left = false;
	bool right = false;


	float boundsLeft;
	float boundsRight;
	
	// Use this for initialization
	void Start () 
	{
		//Find the game object of point that spawns on screen from PointSpawn.cs
		point = gameObject;

		//Pick if Spawn on Left Side or Right Side of Bounds
		chooseSpawn = Random.Range(0, 100);
		
		// Each side has even odds, and exactly one of left and right is ever set.
		if(chooseSpawn < 50)
		{
			left = true;
		}
		else
		{
			right = true;
		}
		
		//Left Position
		if(left == true)
		{
			// Starts at x = -7 with y somewhere between -1.55 and 2.30.
			point.transform.position = new Vector3(-7, Random.Range(2.30f,-1.55f), point.transform.position.z);
			
			// The exit edge mirrors the start: -7 + (-7 × -1.8) = 5.6.
			boundsRight = point.transform.position.x + point.transform.position.x * -1.8f;
		}
		
		//Right Position
		if(right == true)
		{
			point.transform.position = new Vector3(7, Random.Range(2.30f,-1.55f), point.transform.position.z);


			// From x = 7 this gives 7 - 12.6 = -5.6.
			boundsLeft = point.transform.position.x + point.transform.position.x * -1.8f;
		}


	}
	
	// Update is called once per frame
	void FixedUpdate () 
	{

		//Slide Point if Right
		if(right == true)
		{
		
			// Moves a fixed step per physics tick, scaled by the current enemy speed.
			point.transform.position = new Vector3(point.transform.position.x - (Gameplay.enemySpeed * 0.35f), point.transform.position.y, point.transform.position.z);
		
		}
		
		//Slide Point if Left
		if(left == true)
		{
		
			point.transform.position = new Vector3(point.transform.position.x + (Gameplay.enemySpeed * 0.35f), point.transform.position.y, point.transform.position.z);

		}
		
		// The power-up is removed 10% past the mirrored edge: 5.6 + 0.56 = 6.16, or -6.16 on the
		// right.
		if(left == true && point.transform.position.x > boundsRight + (boundsRight * 0.1f))
		{
			
			Destroy(gameObject);
		}
		
		if(right == true && point.transform.position.x < boundsLeft + (boundsLeft * 0.1f))
		{
			
			Destroy(gameObject);
		}

		//If player dies while power-up is still present in game elminiate after player death
		if(Gameplay.collided == true)
		{
			//Show explosion when the Player Elimiates Power-up
			Instantiate(explosion, transform.position, Quaternion.identity);

			// Any power-up still on screen when the player dies removes itself.
			Destroy(gameObject);
		}
	
	}



	//Apply Power-up When Player Picks It Up
	void OnTriggerEnter(Collider other) 
	{
		//Player touched the power-up
		if(other.gameObject.tag == "PlayerChar")
		{
			//SPAWN A DIFFERENT POWER-UP FUNCTION BASED ON THE POWER-UP PICKED UP BY PLAYER

			//If Player Picks Up Slo-Motion Power
			if(gameObject.tag == "Power01")
			{
				//Play Audio For Collecting Point
				AudioManager.Instance.PlayGlassBreak();

				//Play Audio For Power Up Activation
				AudioManager.Instance.PlayTickTock();

				// Other scripts read this static flag; FadeAfterTime pauses its fading while it is
				// set.
				Gameplay.stopTime = true;

				//Show that player just picked up the "Slow time" ability
				Instantiate(timerParticle, transform.position, Quaternion.identity);

				//Destroy the Slow-Down Power-up 
				Destroy(gameObject);

			}

			//Destroy All Enemies On Screen
			if(gameObject.tag == "Power02")
			{
				// The fail sound plays once per enemy. With no enemies present, only the
				// power-up's own explosion shows.
				GameObject[] toEliminate;
				toEliminate = GameObject.FindGameObjectsWithTag ("EnemyChar");
				
				for(int i =0 ; i < toEliminate.Length ; i ++)
				{
					//Play Audio For Collecting Power
					AudioManager.Instance.PlayFail();

					//Show explosion when the enemy gets destroyed
					Instantiate(explosion, toEliminate[i].transform.position, Quaternion.identity);

					Destroy(toEliminate[i]);
				}

				//Show explosion when the power-up gets destroyed
				Instantiate(explosion, transform.position, Quaternion.identity);
				
				//Destroy the Power-up 
				Destroy(gameObject);

			}

			//Score Bonus of 5 Points
			if(gameObject.tag == "Power03")
			{
				//Play Audio For Collecting Point
				AudioManager.Instance.PlayGlassBreak();

				//Bonus point audio for activation
				AudioManager.Instance.PlayPointTop();

				 // The bonus adds straight to the score without counting toward the achievement.
				 Gameplay.playerScore = Gameplay.playerScore + 5;

				//Show explosion when the box gets destroyed
				Instantiate(explosion, transform.position, Quaternion.identity);

				//Destroy the Power-up 
				Destroy(gameObject);

			}

			//Destroy All Enemies On Screen with Atomic Power while dying but makes
			//it very hard to stay alive while do so
			if(gameObject.tag == "Power04")
			{
				//Play Audio For Collecting Point
				AudioManager.Instance.PlayGlassBreak();

				//Play Audio For Atomic Power Up Activation
				AudioManager.Instance.PlayAtomic();

				// PlayerScript handles the duration and the enemy-killing from here on.
				PlayerScript.power04 = true;


				//Show explosion when the power-up gets destroyed
				Instantiate(explosion, transform.position, Quaternion.identity);
				
				//Destroy the Atomic Power-up 
				Destroy(gameObject);
				
			}


		}



	}





}
