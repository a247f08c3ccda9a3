/*
 * Runs one round of the game frame by frame and coordinates with other scripts through public
 * static flags. Update first handles the post-round ad and button reveal. It then starts a round
 * through RoundReset when fromMain2 or goButtonActivated is set, and calls RoundEnd once when
 * collided becomes true. While gameOn is true it reads taps, turns the player's path circle,
 * spawns enemies, pickups and the game point, and runs the stopped-time effect. Outside that block
 * it steers the music pitch. RoundEnd saves scores and starts the button timer that Update then
 * counts.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using Prime31;

public class Gameplay : MonoBehaviour
{

		public GameObject mainCamera;
		public GameObject replayButton;
		public GameObject backButton;
		public GameObject GameMusicPlayer;
		public GameObject GameMusicPlayer2;
		public GameObject scoreVisible;
		public GameObject highScoreVisible;
		public TextMesh playerScoreText;
		public TextMesh playerHighScoreText;
		public static bool goButtonActivated;
		public static bool fromMain2;
		public static bool playerMoving = true;
		public static bool gameOn;
		public static bool collided;
		public static bool doubleCheck;
		public static bool backToMainCheck;
		public static int playerScore;
		public static int playerBestScore;

		/// <summary>
		/// Latch so RoundEnd runs once per round even though collided stays true; RoundReset sets
		/// it back.
		/// </summary>
		private bool doItOnce = true;

		//Background Ad
		private float timedButtons = 0;
		private bool timedButtons1;
		private InterstitialAd interstitial;
		private bool interstitialGo;
		private float delayForAd;
		private bool timedButtonsAdDelay;

		//Player And Path
		public GameObject playerToSpawn;
		public GameObject player;
		public GameObject playerPathCircle;
		private float goRight;
		private float playerSpeedTime1;
		private float playerSpeedTime2 = 2f;

		//GamePoint
		public GameObject gamePoint;
		private float gamePointX = 7f;
		private float gamePointY;
		private float gamePointZ;
		public static bool gamePointPresent;
		public GameObject bottomWall;

		public static bool readyToPlay;
		public static bool goSlower;
		public static bool atTop;
		public static bool atBottom = true;
		public static bool goToTop;
		public static bool goToBottom;
		public static bool shrinkToNormal;

		//Enemies
		public GameObject[] enemyToSpawn;
		public float playerSpeed = 0.6f;
		/// <summary>
		/// Set to 0 while time is stopped, and put back to this same value afterward and in
		/// RoundReset.
		/// </summary>
		public static float enemySpeed = 0.0305f;
		private float spawnRateMin = 2.4f;
		private float spawnRateMax = 2.5f;
		private float spawnTimer;

		//PointSpawn
		public static bool slowMusic;
		public GameObject[] pointToSpawn;
		private float pointSpawnTimer;
		public static bool stopTime;
		private float stopTimeTimer;
		private bool speedBackMusic;
		public GameObject playerPoint;
		public static bool slowBackMusic;

		void StartButtonTimer()
		{
				timedButtons1 = true;
		}

		void Start()
		{
				// When the remove-ads item has been bought, no interstitial is created and the
				// field stays null.
				if (Unibiller.GetPurchaseCount("removeads") < 1) {
						interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
						AdRequest request = new AdRequest.Builder()
								.AddTestDevice("TEST_DEVICE_ID_1")
								.AddTestDevice("TEST_DEVICE_ID_2")
								.AddTestDevice("TEST_DEVICE_ID_3")
								.Build();
						// Load the interstitial with the request.
						interstitial.LoadAd(request);
				}

				backButton.gameObject.SetActive(false);
				scoreVisible.gameObject.SetActive(false);
				highScoreVisible.gameObject.SetActive(false);
				replayButton.gameObject.SetActive(false);
				gameOn = false;
		}

		/// <summary>
		/// Throws away the current interstitial and loads a fresh one. It dereferences
		/// interstitial, so it relies on Start having created one.
		/// </summary>
		void requestNewAd()
		{
				interstitial.Destroy();
				interstitial = new InterstitialAd("YOUR_AD_UNIT_ID");
				AdRequest request = new AdRequest.Builder()
						.AddTestDevice("TEST_DEVICE_ID_1")
						.AddTestDevice("TEST_DEVICE_ID_2")
						.AddTestDevice("TEST_DEVICE_ID_3")
						.Build();
				// Load the interstitial with the request.
				interstitial.LoadAd(request);
		}

		void Update()
		{
		//AdManager
				if (timedButtons1) {
						// Counts from RoundEnd's StartButtonTimer, so the buttons appear no
						// earlier than half a second after a round ends.
						timedButtons += Time.deltaTime;
						if (timedButtons >= 0.5f) {
								if (Unibiller.GetPurchaseCount("removeads") < 1) {
										// SaveManager.showAd counts round ends since the last ad.
										// For values 0 to 6 the buttons appear at once and the
										// count rises. At 7 the next end takes the delayed ad path
										// instead. Starting from 0, that makes every eighth round
										// end show an ad.
										if (SaveManager.showAd <= 6 && !timedButtonsAdDelay) {
												backButton.gameObject.SetActive(true);
												replayButton.gameObject.SetActive(true);
												highScoreVisible.gameObject.SetActive(true);
												timedButtons1 = false;
												timedButtons = 0;
												SaveManager.showAd++;
												
												SaveManager.SaveData();
										}
										else if (SaveManager.showAd >= 7) {
												timedButtonsAdDelay = true;
										}
										
										// This runs in the same frame the count is raised to 3,
										// and timedButtons1 is already cleared, so one new ad is
										// requested per cycle.
										if (SaveManager.showAd == 3) {
												requestNewAd();
										}
									
										if (timedButtonsAdDelay) {
												delayForAd += Time.deltaTime;
												// At 1.5 s the counter is reset and interstitialGo
												// is set. At 2.15 s the buttons appear and
												// delayForAd returns to 0, which also lets the block
												// below clear interstitialGo.
												if (delayForAd >= 1.5f && !interstitialGo) {
														SaveManager.showAd = 0;
														SaveManager.SaveData();
														interstitialGo = true;
												}
												if (delayForAd >= 2.15f) {
														backButton.gameObject.SetActive(true);
														replayButton.gameObject.SetActive(true);
														highScoreVisible.gameObject.SetActive(true);
														timedButtons1 = false;
														timedButtons = 0;
														timedButtonsAdDelay = false;
														delayForAd = 0f;
												}	
										}
								}
								else {
										backButton.gameObject.SetActive(true);
										replayButton.gameObject.SetActive(true);
										highScoreVisible.gameObject.SetActive(true);
										timedButtons1 = false;
										timedButtons = 0;
								}
						}
				}

				// Show is called on every frame the flag is set and the ad reports loaded, until
				// delayForAd is back at 0.
				if (interstitialGo) {
						if (interstitial.IsLoaded()) {
								interstitial.Show();
						}
						if (delayForAd == 0f) {
								interstitialGo = false;
						}
				}
			
//CheckIfNeedsToStart
				if (fromMain2) {
						// RoundReset clears both trigger flags, so each request starts just one
						// round.
						RoundReset();		
				}
				if (goButtonActivated) {
						RoundReset();
				}
		//Collided

				if (Gameplay.collided && doItOnce) {
						RoundEnd();
						doItOnce = false;
				}

		//PlayingGame
				if (gameOn) {
						// The score only appears once it is at least 1; at 0 the text is blanked.
						if (playerScore >= 1) {
								scoreVisible.gameObject.SetActive(true);
								playerScoreText.text = playerScore.ToString();
						} else {
								playerScoreText.text = " ";
						}


		//Player Control
						if (Input.GetMouseButtonDown(0)) {
								// The parenting swap makes the circle a child of the player while
								// the player turns 180 degrees about X, so the circle flips too.
								// The player then goes back under the circle. Rotate below works
								// in the circle's local axes, so the flipped Z axis reverses the
								// direction of travel.
								player.transform.parent = null;
								playerPathCircle.transform.parent = player.transform;
								player.transform.Rotate(180, 0, 0);
								player.transform.parent = null;
								playerPathCircle.transform.parent = null;
								player.transform.parent = playerPathCircle.transform;
								PlayerScript.turnParticle = true;
								AudioManager.Instance.PlayWhoosh();
						}

						// goRight is in degrees per frame and starts at -2.5. Every 2 seconds it
						// drops by 0.015, so after 4 s it is -2.53 and turning speeds up.
						playerSpeedTime1 += Time.deltaTime;
						if (playerSpeedTime1 > playerSpeedTime2) {
								goRight -= 0.015f;
								playerSpeedTime1 = 0;
						}
						playerPathCircle.transform.Rotate(0, 0, goRight);
						// spawnRateMax falls by 1/40 per point, so score 20 gives 2.0 with a
						// minimum of 1.99. At score 51 it becomes 1.225, and the check then stops
						// updates until RoundReset restores 2.5.
						if (spawnRateMax >= 1.25f) {
								float timeSpeed = playerScore;
								spawnRateMax = 2.5f - (timeSpeed / 40);
								spawnRateMin = spawnRateMax - .01f;
						}
				
				//EnemySpawn
						if (!Gameplay.stopTime) {
								// Enemy spawning pauses while time is stopped; the pickup timer
								// below keeps running.
								spawnTimer += Time.deltaTime;
						}
						// A new random threshold is drawn on every frame and compared with the
						// elapsed time.
						if (spawnTimer > Random.Range(spawnRateMin, spawnRateMax)) {
								// Each score band unlocks one more enemy type because the integer
								// range excludes its top. Below 8 only index 0 spawns; from 38 up,
								// indices 0 to 5 do. So enemyToSpawn needs six entries.
								if (playerScore < 8) {
										Instantiate(enemyToSpawn[0], transform.position, Quaternion.identity);
										spawnTimer = 0;
								} else if (playerScore >= 8 && playerScore < 16) {
										Instantiate(enemyToSpawn[Random.Range(0, 2)], transform.position, Quaternion.identity);
										spawnTimer = 0;
								} else if (playerScore >= 16 && playerScore < 24) {
										Instantiate(enemyToSpawn[Random.Range(0, 3)], transform.position, Quaternion.identity);
										spawnTimer = 0;
								} else if (playerScore >= 24 && playerScore < 30) {
										Instantiate(enemyToSpawn[Random.Range(0, 4)], transform.position, Quaternion.identity);
										spawnTimer = 0;
								} else if (playerScore >= 30 && playerScore < 38) {
										Instantiate(enemyToSpawn[Random.Range(0, 5)], transform.position, Quaternion.identity);
										spawnTimer = 0;
								} else if (playerScore >= 38) {
										Instantiate(enemyToSpawn[Random.Range(0, 6)], transform.position, Quaternion.identity);
										spawnTimer = 0;
								}
						}
				//PointSpawn
						pointSpawnTimer += Time.deltaTime;
						// The threshold is a whole 15 to 24 seconds, redrawn each frame, and
						// pointToSpawn needs six entries.
						if (pointSpawnTimer > Random.Range(15, 25)) {
								Instantiate(pointToSpawn[Random.Range(0, 6)], transform.position, Quaternion.identity);
								pointSpawnTimer = 0;
						}

				
				//Spawn Game Point
				
						if (gamePointPresent) {
						} else {
								// Setting gamePointPresent keeps this branch from placing another
								// point until the flag is cleared.
								gamePointX = Random.Range(1.6f, -1.6f);
								gamePointY = Random.Range(3.4f, -2.25f);
								Instantiate(gamePoint, new Vector3(gamePointX, gamePointY, gamePointZ), Quaternion.identity);
								gamePointPresent = true;
						}

						// AchievementCheck clears doubleCheck only when gPlusEnabled is nonzero;
						// otherwise it runs again every frame.
						if (doubleCheck) {
								AchievementCheck();
						}
						
			//ChangeMusicPitch
						if (stopTime) {
								// Stopped time lasts 6 seconds. During the first 2.9 s the pitch
								// drops by 0.015 per frame toward 0.45, and from 5.25 s
								// speedBackMusic raises it. At 6 s enemies resume at the default
								// speed and the ticking stops.
								enemySpeed = 0;
								if (GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch > 0.45 && stopTimeTimer <= 2.9f) {
										GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.015f;
								}

								stopTimeTimer += Time.deltaTime;
								if (stopTimeTimer > 5.25f) {
										speedBackMusic = true;
								}
								
								if (stopTimeTimer > 6f) {
										stopTime = false;
										stopTimeTimer = 0f;
										enemySpeed = 0.0305f;
										AudioManager.Instance.StopTickTock();
								}
						}
				}
		//~Playing

				if (speedBackMusic) {
						// Raises the pitch by 0.01 per frame, then sets it to exactly 1 on the
						// frame after it reaches 1.
						if (GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch < 1) {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch += 0.01f;
						} else {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1f;
								speedBackMusic = false;
						}
				}

				// The pitch climbs by 0.005 per frame and stops once it passes 1.14, topping out
				// near 1.145.
				if (PlayerScript.power04 && slowBackMusic == false && GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch <= 1.14) {
						GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch += 0.005f;
				}

				// playerSpeed is overwritten every frame, so the values set in the field and in
				// RoundReset last only until the next Update.
				if (PlayerScript.power04 || stopTime) {
						playerSpeed = 7f;
				} else {
						playerSpeed = 3.8f;
				}

				if (slowBackMusic) {
						if (GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch > 1) {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.005f;
						} else {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1f;
								slowBackMusic = false;
						}
				}

		//ChangeMusic
				if (slowMusic && !speedBackMusic) {
						// Fades by 0.015 per frame and stops the track once the pitch is below
						// 0.015, about 67 frames from a pitch of 1. It waits while speedBackMusic
						// is raising the pitch.
						if (GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch >= 0.015) {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch -= 0.015f;
						} else {
								GameMusicPlayer.gameObject.GetComponent<AudioSource>().Stop();
								slowMusic = false;
						}
				}
				playerHighScoreText.text = SaveManager.bestScore.ToString();
		
				if (Gameplay.backToMainCheck) {
						// Cancels any pending button reveal and hides the round UI. Setting
						// collided also makes RoundEnd run on the next frame if this round has not
						// ended yet.
						timedButtons1 = false;
						timedButtons = 0;
						Gameplay.collided = true;
						highScoreVisible.gameObject.SetActive(false);
						scoreVisible.gameObject.SetActive(false);
						backButton.gameObject.SetActive(false);
						replayButton.gameObject.SetActive(false);
						Gameplay.backToMainCheck = false;
						
						GUIManager.backFromTheGame = true;
				}
		

		}

		/// <summary>
		/// Stops play, starts the music fade and the button countdown, and removes every object
		/// tagged Timer. The best score is saved only when beaten, while the games-played count is
		/// saved on every end.
		/// </summary>
		public void RoundEnd()
		{
				StartButtonTimer();
				gameOn = false;
				SlowMusic();
				if (SaveManager.musicEnabled == 1) {
						// AudioManager's Update sees this on its next frame and plays a random
						// track on its second music source.
						AudioManager.switchMusic2 = true;
				}

				scoreVisible.gameObject.SetActive(true);

				GameObject[] timerChildren = GameObject.FindGameObjectsWithTag("Timer");
				foreach (GameObject timerChild in timerChildren) {
						Destroy(timerChild);
				}
				

				AudioManager.Instance.StopTickTock();

				playerBestScore = SaveManager.bestScore;
				if (playerScore > playerBestScore) {
						SaveManager.bestScore = playerScore;
						playerBestScore = SaveManager.bestScore;
						SaveManager.SaveData();
				}

				if (SaveManager.gPlusEnabled != 0) {
						Social.ReportScore(SaveManager.bestScore, "YOUR_LEADERBOARD_ID", delegate(bool success) {
								// handle success or failure
						});
				}
				SaveManager.gamesPlayed += 1;
				SaveManager.SaveData();
		}

		public void SlowMusic()
		{
				slowMusic = true;
		}
	
		public void RoundReset()
		{
				// The prefab must carry the PlayerChar and PlayerPathCircle tags, because both
				// references are looked up by tag right after spawning.
				Instantiate(playerToSpawn, new Vector3(0, -.350f, 0), Quaternion.identity);
				player = GameObject.FindGameObjectWithTag("PlayerChar");
				playerPathCircle = GameObject.FindGameObjectWithTag("PlayerPathCircle");
				goRight = -2.5f;
		
				// The flag is set before the first point is placed at a fixed spot, so Update does
				// not add a random one.
				gamePointPresent = true;
				Instantiate(gamePoint, new Vector3(0, -1.975f, 0), Quaternion.identity);

				//IfNotAdsRemoved
				if (Unibiller.GetPurchaseCount("removeads") < 1) {
						// Screen height decides how far above the bottom edge the wall sits. Up to
						// 1280 it is 50 pixels, up to 2048 it is 90, and above that 160, all at
						// depth 35. With ads removed the wall goes to a fixed world position.
						float resolution = Screen.height;
						if (resolution < 1281) {
								bottomWall.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 50, 35));
						}
						if (resolution >= 1281 && resolution < 2049) {
								bottomWall.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 90, 35));
						}
						if (resolution >= 2049) {
								bottomWall.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, 160, 35));
						}
				} else {
						bottomWall.transform.position = new Vector3(0, -3.839f, 0);
				}

				playerMoving = true;
				readyToPlay = false;
				spawnRateMin = 2.4f;
				spawnRateMax = 2.5f;
				spawnTimer = 0;
				pointSpawnTimer = 0;
				slowMusic = false;
				GUIManager.slowMusic2 = true;
				GameMusicPlayer.gameObject.GetComponent<AudioSource>().pitch = 1;
				WallColors.changeColor = true;
				WallColors.setColor = true;
				playerSpeed = 3.8f;
				enemySpeed = 0.0305f;
				stopTime = false;
				stopTimeTimer = 0;
				speedBackMusic = false;
				slowBackMusic = false;
				highScoreVisible.gameObject.SetActive(false);
				scoreVisible.gameObject.SetActive(false);
				backButton.gameObject.SetActive(false);
				replayButton.gameObject.SetActive(false);
				doItOnce = true;
				doubleCheck = false;
				playerScore = 0;
				// Clearing the trigger flags keeps Update from calling RoundReset again on the
				// next frame.
				Gameplay.goButtonActivated = false;
				Gameplay.fromMain2 = false;
				Gameplay.collided = false;
				if (SaveManager.musicEnabled == 1) {
						GameMusicPlayer.gameObject.GetComponent<AudioSource>().Play();
				}
				mainCamera.transform.position = new Vector3(0, 0, mainCamera.transform.position.z);
				gameOn = true;
		}
		
		/// <summary>
		/// Reports every threshold from 5 to 60 that the score has reached as complete, so lower
		/// ones are reported again on each call.
		/// </summary>
		public void AchievementCheck()
		{
				if (SaveManager.gPlusEnabled != 0) {
						if (playerScore >= 5) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_5_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 10) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_10_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 20) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_20_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 30) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_30_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 40) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_40_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 50) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_50_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						if (playerScore >= 60) {
								Social.ReportProgress("YOUR_ACHIEVEMENT_60_POINTS_ID", 100.0, delegate(bool success) {
										// handle success or failure
								});
				
						}
						doubleCheck = false;
				}
		}
}
