using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;


public class PointScript : MonoBehaviour 
{
	
	GameObject gamePoint;

	public GameObject gamePointExplode;

	// Use this for initialization
	void Start ()
	{
		//Find the game object of point that spawns on screen from PointSpawn.cs
		gamePoint = gameObject;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Gameplay.gameOn == false)
		{
			//Show explosion when the point gets destroyed
			Instantiate(gamePointExplode, gamePoint.transform.position, Quaternion.identity);

			//Destroy the Point
			Destroy(gamePoint);
		}



	}

	void OnTriggerEnter(Collider other) 
	{
		//Add to score if player gets point
		if(other.gameObject.tag == "PlayerChar")
		{
			Gameplay.playerScore++;

			Gameplay.doubleCheck = true;

			#if UNITY_ANDROID
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
				"ACHIEVEMENT_ID_PLACEHOLDER", 1, (bool success) => {
			});
			#endif
		
			//Play Audio For Collecting Point
			AudioManager.Instance.PlayGlassBreak();

			//Set Wall Colors Spawn
			if(WallColors.changeColor == false)
			{
				WallColors.changeColor = true;
			}

			//Pick if Sound Top or Bot
			int soundChoice = Random.Range(0,100);

			if(soundChoice >= 50)
			{
				//Play Audio For Collecting Point
				AudioManager.Instance.PlayPointTop();
			}
			else
			{
				//Play Audio For Collecting Point
				AudioManager.Instance.PlayPointBot();
			}

			//Show explosion when the point gets destroyed
			Instantiate(gamePointExplode, gamePoint.transform.position, Quaternion.identity);

			//Destroy the Point
			Destroy(gamePoint);

			//Allow New Point to Spawn
			Gameplay.gamePointPresent = false;

		}



	}



}
