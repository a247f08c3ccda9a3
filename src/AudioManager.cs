/*
 * Plays the game's sound effects and music through a fixed set of AudioSource fields. Two switches
 * mirrored from SaveManager gate the sounds, where a stored 1 means on. Start registers the single
 * instance and loads those switches, and the Change*State methods flip them, stop the affected
 * sources and save. Each Play method puts its clip on a dedicated source and plays it only when
 * the clip is assigned and effects are on. Gameplay sets switchMusic2, and Update turns that into
 * one random track on the next frame.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{

		/// <summary>
		/// Assigned in Start rather than Awake, so Instance returns null to any caller that runs
		/// before this component's Start.
		/// </summary>
		private static AudioManager instance = null;
		public static AudioManager Instance {
				get { return instance; }
		}
		void Start()
		{
				instance = this;
				// Any stored value other than 1 counts as off.
				if (SaveManager.audioEnabled == 1) {
						audioEnabled = true;
				} else {
						audioEnabled = false;
				}
		
				if (SaveManager.musicEnabled == 1) {
						musicEnabled = true;
						if (musicPlayer) {
								musicPlayer.Play();
						}
				} else {
						musicEnabled = false;
				}
		}
	
		/// <summary>
		/// Turning effects off stops every assigned effect source, so a sound already playing ends
		/// at once. Turning them on starts nothing and only lets later Play calls through. Either
		/// way the new state is saved.
		/// </summary>
		public void ChangeAudioState()
		{
				if (audioEnabled) {
						audioEnabled = false;
						SaveManager.audioEnabled = 0;
						if (buttonPlayer)
								buttonPlayer.Stop();
						if (ScorePlayer)
								ScorePlayer.Stop();
						if (ExpandPopPlayer)
								ExpandPopPlayer.Stop();
						if (FailPlayer)
								FailPlayer.Stop();
						if (GlassBreakPlayer)
								GlassBreakPlayer.Stop();
						if (TickTockPlayer)
								TickTockPlayer.Stop();
						if (AtomicPlayer)
								AtomicPlayer.Stop();
						if (WhooshPlayer)
								WhooshPlayer.Stop();
						if (WhooshPlayer2)
								WhooshPlayer2.Stop();
						if (WhooshPlayer3)
								WhooshPlayer3.Stop();
						if (WhooshPlayer4)
								WhooshPlayer4.Stop();
						if (WhooshPlayer5)
								WhooshPlayer5.Stop();
				} else {
						audioEnabled = true;
						SaveManager.audioEnabled = 1;
				}
				SaveManager.SaveData();
		}
	
		/// <summary>
		/// Off stops all three music sources, but on restarts only musicPlayer. GameMusicPlayer and
		/// GameMusicPlayer2 stay silent until something plays them.
		/// </summary>
		public void ChangeMusicState()
		{
				if (musicEnabled) {
						musicEnabled = false;
						SaveManager.musicEnabled = 0;
						if (musicPlayer) {
								musicPlayer.Stop();
						}
						if (GameMusicPlayer) {
								GameMusicPlayer.Stop();
						}
						if (GameMusicPlayer2) {
								GameMusicPlayer2.Stop();
						}
				} else {
						musicEnabled = true;
						SaveManager.musicEnabled = 1;
						if (musicPlayer)
								musicPlayer.Play();
				}
				SaveManager.SaveData();
		}

		/// <summary>
		/// The guard tests the clip at the index drawn on the previous call. A new index of 0 or 1
		/// is then drawn, because the integer Random.Range excludes its upper bound, so whoosh
		/// needs at least two entries.
		/// </summary>
		public void PlayWhoosh()
		{
				if (whoosh [randChoice01] && audioEnabled) {
						randChoice01 = Random.Range(0, 2);
						// The five sources are used in turn so overlapping whooshes don't cut each
						// other off.
						if (whooshPlayerIndex == 0) {
								WhooshPlayer.clip = whoosh [randChoice01];
								WhooshPlayer.Play();
								whooshPlayerIndex += 1;
						} else if (whooshPlayerIndex == 1) {
								WhooshPlayer2.clip = whoosh [randChoice01];
								WhooshPlayer2.Play();
								whooshPlayerIndex += 1;
						} else if (whooshPlayerIndex == 2) {
								WhooshPlayer3.clip = whoosh [randChoice01];
								WhooshPlayer3.Play();
								whooshPlayerIndex += 1;
						} else if (whooshPlayerIndex == 3) {
								WhooshPlayer4.clip = whoosh [randChoice01];
								WhooshPlayer4.Play();
								whooshPlayerIndex += 1;
						} else if (whooshPlayerIndex == 4) {
								WhooshPlayer5.clip = whoosh [randChoice01];
								WhooshPlayer5.Play();
								whooshPlayerIndex = 0;
						}
				}
		}

		public void PlayMenuClick()
		{
				if (menuClickClip && audioEnabled) {
						buttonPlayer.clip = menuClickClip;
						buttonPlayer.Play();
				}
		}
		public void PlayTickTock()
		{
				if (tickTock && audioEnabled) {
						TickTockPlayer.clip = tickTock;
						TickTockPlayer.Play();
				}
		}
		public void StopTickTock()
		{
				TickTockPlayer.Stop();
		}
		
		/// <summary>
		/// PlayPointTop and PlayPointBot share ScorePlayer, so a new point sound cuts off one still
		/// playing. successJump needs at least two clips.
		/// </summary>
		public void PlayPointTop()
		{
				if (successJump [0] && audioEnabled) {
						ScorePlayer.clip = successJump [0];
						ScorePlayer.Play();
				}
		}

		public void PlayPointBot()
		{
				if (successJump [1] && audioEnabled) {
						ScorePlayer.clip = successJump [1];
						ScorePlayer.Play();
				}
		}

		public void PlayFail()
		{
				if (fail && audioEnabled) {
						FailPlayer.clip = fail;
						FailPlayer.Play();
				}
		}

		/// <summary>
		/// Same pattern as PlayWhoosh: the guard uses the previous index, then one of the first two
		/// clips is drawn.
		/// </summary>
		public void PlayGlassBreak()
		{
				if (glassBreak [randChoice3] && audioEnabled) {
						randChoice3 = Random.Range(0, 2);
						GlassBreakPlayer.clip = glassBreak [randChoice3];
						GlassBreakPlayer.Play();
				}
		}

		public void PlayExpandPop()
		{
				if (expandPop && audioEnabled) {
						ExpandPopPlayer.clip = expandPop;
						ExpandPopPlayer.Play();
				}
		}

		/// <summary>
		/// Picks index 0 to 3, so music2 needs at least four clips. Clearing switchMusic2 makes
		/// Update call this only once per request. It does not check musicEnabled, but
		/// Gameplay.RoundEnd only sets the flag when music is on.
		/// </summary>
		public void CycleMusic2()
		{
				GameMusicPlayer2.clip = music2 [Random.Range(0, 4)];
				GameMusicPlayer2.gameObject.GetComponent<AudioSource>().Play();
				switchMusic2 = false;
		}

		public void PlayAtomic()
		{
				if (atomic && audioEnabled) {
						AtomicPlayer.clip = atomic;
						AtomicPlayer.Play();
				}
		}


		public AudioSource musicPlayer;
		public AudioSource buttonPlayer;
		public AudioSource ScorePlayer;
		public AudioSource FailPlayer;
		public AudioSource GlassBreakPlayer;
		public AudioSource ExpandPopPlayer;
		public AudioSource TickTockPlayer;
		public AudioSource GameMusicPlayer;
		public AudioSource GameMusicPlayer2;
		public AudioSource AtomicPlayer;
		public AudioSource WhooshPlayer;
		public AudioSource WhooshPlayer2;
		public AudioSource WhooshPlayer3;
		public AudioSource WhooshPlayer4;
		public AudioSource WhooshPlayer5;

		public AudioClip menuClickClip;
		public AudioClip[] successJump;
		public AudioClip expandPop;
		public AudioClip fail;
		public AudioClip[] glassBreak;
		public AudioClip tickTock;
		public AudioClip[] music2;
		public AudioClip atomic;
		public AudioClip[] whoosh;

		/// <summary>
		/// Each timer counts up in Update and stops growing once it passes one second.
		/// </summary>
		private float timer;
		private float timer2;
		public bool audioEnabled;
		public bool musicEnabled;
		private int whooshPlayerIndex;
		private int randChoice01;
		private int randChoice;
		private int randChoice2;
		private int randChoice3;

		/// <summary>
		/// Static so Gameplay can request a new track without a reference; Update polls it every
		/// frame.
		/// </summary>
		public static bool switchMusic2;

		public void Update()
		{
				if (timer <= 1f) {
						timer += Time.deltaTime;
				}
				if (timer2 <= 1f) {
						timer2 += Time.deltaTime;
				}

				if (switchMusic2) {
						CycleMusic2();
				}
		}
}
