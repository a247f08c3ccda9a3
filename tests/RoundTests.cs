/*
 * Exercises a full round of the game through a Game harness: clicking buttons, tapping, running
 * single frames or waiting seconds, then checking scene objects, static state on Gameplay,
 * SaveManager and PlayerScript, the prefs file, and the text returned by Printed. The small
 * helpers at the top find the player and its pivot by tag, turn the player to a chosen side of its
 * pivot, park the pivot out of reach, spawn power-ups onto the player, and crash the player into
 * the right wall. Tests often set static state such as Gameplay.playerScore directly to skip
 * ahead. Tests call Printed once before an action and again after it, and read the second result
 * as what that action printed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameStart;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace GameTests
{
    /// <summary>
    /// AtMenu, Printed, Count and prefs are used unqualified with no using static, so they come
    /// from GameTest or its bases.
    /// </summary>
    public class RoundTests : GameTest
    {
        /// <summary>
        /// The player is looked up by tag on every call, so callers see the new player after
        /// GoButton, and null once it is destroyed.
        /// </summary>
        static GameObject Player()
        {
            return GameObject.FindGameObjectWithTag("PlayerChar");
        }

        /// <summary>
        /// This has no null guard, so it must only be called while a PlayerPathCircle exists, that
        /// is, during a round.
        /// </summary>
        static Vector3 Pivot()
        {
            return GameObject.FindGameObjectWithTag("PlayerPathCircle").transform.position;
        }

        static Game InRound()
        {
            // The click result is asserted so that a test cannot go on from the menu as if a round
            // had started.
            Game game = AtMenu();
            Assert.True(game.Click("PlayNow"));
            return game;
        }

        /// <summary>Taps with the player at the right of its pivot until a flip takes the path across the right wall.</summary>
        static void CrashIntoTheWall(Game game)
        {
            // Each tap made with the player right of its pivot mirrors the pivot to the right by
            // twice the radius, so the path walks right; ten taps are the budget for reaching the
            // wall.
            for (int i = 0; i < 10 && Gameplay.gameOn; i++)
            {
                TurnTo(game, new Vector3(1, 0, 0));
                if (Gameplay.gameOn)
                    game.Tap();
            }
            // This fails the calling test if the wall was not hit within ten taps.
            Assert.False(Gameplay.gameOn);
        }

        /// <summary>Runs frames until the player is on that side of its pivot, or the round is over.</summary>
        static void TurnTo(Game game, Vector3 side)
        {
            // The loop is capped at 300 frames, so a side the player never reaches costs at most
            // 300 frames instead of hanging.
            for (int i = 0; i < 300 && Gameplay.gameOn; i++)
            {
                // With no player, d is zero and the test below divides 0 by 0, giving NaN, which
                // never passes the comparison; frames keep running until the round is over or the
                // cap is hit.
                Vector3 d = Player() ? Player().transform.position - Pivot() : new Vector3(0, 0, 0);
                // This is the cosine of the angle between d and side, which is only valid for a
                // unit-length side; .9997 accepts about 1.4 degrees either side.
                if ((d.x * side.x + d.y * side.y) / Math.Sqrt(d.x * d.x + d.y * d.y) > .9997)
                    return;
                game.Frame();
            }
        }

        /// <summary>Moves the pivot far above the screen, out of reach of enemies, walls and power-ups.</summary>
        static void ParkThePlayer()
        {
            GameObject.FindGameObjectWithTag("PlayerPathCircle").transform.position = new Vector3(0, 20, 0);
        }

        /// <summary>Spawns power-up prefab number index as Gameplay does and moves it onto the player.</summary>
        static GameObject PickUp(Game game, int index)
        {
            // The prefab is spawned where Gameplay sits, and one frame later its own startup must
            // have moved it to x of about ±7 (precision 1 means one decimal place).
            GameObject power = Object.Instantiate(game.gameplay.pointToSpawn[index], game.gameplay.transform.position, Quaternion.identity);
            game.Frame();
            Assert.Equal(7f, Math.Abs(power.transform.position.x), 1);
            power.transform.position = Player().transform.position;
            game.Frame();
            game.Frame();
            // Unity's bool conversion is false for a destroyed object, so this checks that the
            // player collected it within two frames; the returned reference is already destroyed.
            Assert.False(power);
            return power;
        }

        [Fact]
        public void PlayNowAndGoButtonStartARoundWithANewPlayerAndTheFirstPoint()
        {
            Game game = AtMenu();
            Printed();

            // Printed was emptied just before, so the next Printed holds only what PlayNow
            // produced.
            game.Click("PlayNow");

            Assert.True(game.Find("GameGUI").activeSelf);
            Assert.True(game.Find("WallsStationary").activeSelf);
            Assert.False(game.Find("MainMenu").activeSelf);
            string printed = Printed();
            Assert.Contains("[ad] banner shown", printed);
            Assert.Contains("[sound] gameMusic", printed);
            Assert.True(Gameplay.gameOn);
            Assert.Equal(0, Gameplay.playerScore);
            Assert.NotNull(Player());
            // Positions are compared through ToString, which rounds the components, so tiny float
            // drift does not fail an exact-looking check.
            Assert.Equal(new Vector3(0, -1.975f, 0).ToString(), Object.FindObjectsOfType<PointScript>().Single().transform.position.ToString());
            game.Wait(1);
            // After one second the menu's music player must have stopped.
            Assert.False(game.audio.musicPlayer.isPlaying);

            GameObject first = Player();
            CrashIntoTheWall(game);
            // The GoButton only appears about .5 s after the crash, so the wait must be longer
            // than that before clicking it.
            game.Wait(.6f);
            Assert.True(game.Click("GoButton"));
            Assert.True(Gameplay.gameOn);
            Assert.Equal(0, Gameplay.playerScore);
            // A restart must create a fresh player object, not reuse the one that crashed.
            Assert.NotSame(first, Player());
            Assert.False(game.Find("GameGUI/GoButton").activeSelf);
        }

        [Fact]
        public void TapFlipsThePivotToTheMirrorPointAcrossThePlayerAndCirclingSpeedsUp()
        {
            Game game = InRound();
            float step = Step(game);
            game.Wait(2.1f);
            // After 2.1 s the turn per frame must have grown by .015 degrees, to three decimal
            // places.
            Assert.Equal(step + .015f, Step(game), 3);
            Vector3 player = Player().transform.position, pivot = Pivot();
            Printed();

            game.Tap();

            // The new pivot is the old pivot mirrored through the player: with pivot (0, 0) and
            // player (.54, 0) it becomes (1.08, 0), and the player is now on the far side of a new
            // circle.
            Assert.Equal(2 * player.x - pivot.x, Pivot().x, 3);
            Assert.Equal(2 * player.y - pivot.y, Pivot().y, 3);
            Assert.Equal(1, Count(Printed(), "[sound] whoosh"));
            Assert.True(Player().GetComponent<PlayerScript>().turnParticleEmitter.activeSelf);

            // Ten quick taps keep the player on its circle, still moving.
            ParkThePlayer();
            for (int i = 0; i < 10; i++)
            {
                game.Tap();
                game.Wait(.1f);
            }
            Vector3 around = Player().transform.position - Pivot();
            // The radius must stay near .54 and the speed must stay within 2 to 3 degrees per
            // frame, which shows that repeated flips do not drift off the circle or stall it.
            Assert.InRange(Math.Sqrt(around.x * around.x + around.y * around.y), .52, .56);
            Assert.InRange(Step(game), 2, 3);

            // A tap on any side of the first circle keeps the new path inside the walls.
            foreach (Vector3 side in new[] { new Vector3(1, 0, 0), new Vector3(0, -1, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0) })
            {
                // Deleting the prefs file gives each fresh round the same starting saved data as
                // the first.
                File.Delete(prefs);
                game = InRound();
                TurnTo(game, side);
                game.Tap();
                game.Wait(2);
                // The message names the side, so a failure shows which of the four taps sent the
                // path into a wall.
                Assert.True(Gameplay.gameOn, "tap at " + side);
            }
        }

        /// <summary>Degrees the player turns around its pivot in one frame.</summary>
        static float Step(Game game)
        {
            // Both offsets are taken relative to the pivot around a single frame, so the angle
            // change is the turn of that frame alone.
            Vector3 before = Player().transform.position - Pivot();
            game.Frame();
            Vector3 after = Player().transform.position - Pivot();
            // Abs drops the turning direction; for example, angles of 0 and .0436 rad give about
            // 2.5 degrees.
            return (float)Math.Abs((Math.Atan2(after.y, after.x) - Math.Atan2(before.y, before.x)) * 180 / Math.PI);
        }

        [Fact]
        public void ReachingThePointScoresAndPlacesANewOne()
        {
            Game game = InRound();
            // With the player below the pivot, the tap moves the path down toward the first point
            // at (0, -1.975).
            TurnTo(game, new Vector3(0, -1, 0));
            game.Tap();
            Printed();

            // The loop stops on the first frame that scores, or after 150 frames, so the checks
            // below see the state just after the point is reached.
            for (int i = 0; i < 150 && Gameplay.playerScore == 0; i++)
                game.Frame();

            Assert.Equal(1, Gameplay.playerScore);
            Assert.Equal("1", game.Find("GameGUI/Score").GetComponent<TextMesh>().text);
            Assert.True(WallColors.changeColor);
            string printed = Printed();
            Assert.Contains("[sound] glassBreak", printed);
            Assert.Contains("[sound] point", printed);
            Vector3 point = Object.FindObjectsOfType<PointScript>().Single().transform.position;
            // The new point must be placed somewhere other than the starting spot.
            Assert.NotEqual(new Vector3(0, -1.975f, 0).ToString(), point.ToString());
        }

        [Fact]
        public void AchievementsAreReportedOnlyWhenSignedIn()
        {
            Game game = InRound();
            // Starting at 4 means the next point makes 5, the first score that the achievement
            // checks below look for.
            Gameplay.playerScore = 4;
            TurnTo(game, new Vector3(0, -1, 0));
            game.Tap();
            for (int i = 0; i < 200 && Gameplay.playerScore == 4; i++)
                game.Frame();
            // While gPlusEnabled is unset, reaching 5 must not report any achievement.
            Assert.DoesNotContain("YOUR_ACHIEVEMENT", Printed());

            SaveManager.gPlusEnabled = 1;
            // One frame after sign-in is enough for the pending 5-point achievement to be
            // reported, and only that one.
            game.Frame();
            string printed = Printed();
            Assert.Contains("[play games] report YOUR_ACHIEVEMENT_5_POINTS_ID", printed);
            Assert.DoesNotContain("YOUR_ACHIEVEMENT_10_POINTS_ID", printed);
            // doubleCheck must be cleared once the report has been made.
            Assert.False(Gameplay.doubleCheck);
        }

        [Fact]
        public void AtScore38AllSixEnemyKindsSpawnFromBothSidesAndBurstAtTheirFarBound()
        {
            Game game = InRound();
            ParkThePlayer();
            // Score 38 is set directly so that every enemy kind can spawn without playing up to
            // it.
            Gameplay.playerScore = 38;
            var kinds = new HashSet<string>();
            var seen = new HashSet<GameObject>();
            var starts = new Dictionary<GameObject, float>();
            var last = new Dictionary<GameObject, float>();
            var frost = new HashSet<float>();
            var fading = new Dictionary<GameObject, List<float>>();

            // Until all six kinds were seen, then 3 s more to watch the last ones move.
            for (int i = 0, after = 0; i < 60 * 120 && after < 180; i++, after += kinds.Count == 6 ? 1 : 0)
            {
                game.Frame();
                // Only root objects are kept, so any child tagged EnemyChar is neither counted nor
                // tracked.
                foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("EnemyChar").Where(e => e.transform.parent == null))
                {
                    kinds.Add(enemy.name);
                    // Start places an enemy on its side one frame after Gameplay spawns it.
                    if (!seen.Add(enemy) && !starts.ContainsKey(enemy))
                        starts[enemy] = enemy.transform.position.x;
                    last[enemy] = enemy.transform.position.x;
                    if (enemy.name == "Enemy05(Clone)")
                    {
                        if (!fading.ContainsKey(enemy))
                            fading[enemy] = new List<float>();
                        // Enemy05's alpha is logged every frame so that its fade can be checked
                        // afterward.
                        fading[enemy].Add(enemy.GetComponent<Renderer>().material.color.a);
                    }
                }
                foreach (Enemy04Special area in Object.FindObjectsOfType<Enemy04Special>())
                    frost.Add(area.GetComponent<SphereCollider>().radius);
            }

            Assert.Equal(6, kinds.Count);
            Assert.True(Gameplay.gameOn);
            // Every enemy must start at x of about ±5.625, and both signs must occur.
            Assert.All(starts.Values, x => Assert.Equal(5.625f, Math.Abs(x), 1));
            Assert.Contains(starts.Values, x => x < 0);
            Assert.Contains(starts.Values, x => x > 0);
            // Destroyed Enemy01 objects read as false but keep their name, so their last x is
            // checked; times the sign of the start, -2.8 means they burst at x of 2.8 on the side
            // opposite their start.
            foreach (GameObject gone in starts.Keys.Where(e => !e && e.name == "Enemy01(Clone)"))
                Assert.InRange(last[gone] * Math.Sign(starts[gone]), -2.82f, -2.78f);
            Assert.True(frost.Count > 10);
            // Enemy 5 fades out, stays faint for 0.5 s, then comes back.
            Assert.Contains(fading.Values, a => a.SkipWhile(x => x >= .15f).TakeWhile(x => x < .15f).Count() is >= 29 and <= 32
                && a.SkipWhile(x => x >= .15f).Any(x => x > .9f));
        }

        [Fact]
        public void EnemiesComeOnlyFromTheGrowingPool()
        {
            Game game = InRound();
            ParkThePlayer();
            // At score 8 only the first two enemy kinds may appear within 40 s.
            Gameplay.playerScore = 8;
            var kinds = new HashSet<string>();
            for (int i = 0; i < 60 * 40; i++)
            {
                game.Frame();
                kinds.UnionWith(GameObject.FindGameObjectsWithTag("EnemyChar").Select(e => e.name));
            }

            // Sorting makes the comparison independent of HashSet order.
            Assert.Equal(new[] { "Enemy01(Clone)", "Enemy02(Clone)" }, kinds.OrderBy(k => k));
        }

        [Fact]
        public void PowerUpsComeEvery15To24SecondsFromARandomSide()
        {
            Game game = InRound();
            ParkThePlayer();
            var spawned = new Dictionary<GameObject, float>();
            var sides = new Dictionary<GameObject, float>();

            for (int i = 0; i < 60 * 60; i++)
            {
                game.Frame();
                // Start places a power-up on its side one frame after Gameplay spawns it.
                foreach (Power01Script power in Object.FindObjectsOfType<Power01Script>())
                    if (!spawned.TryAdd(power.gameObject, i / 60f))
                        sides.TryAdd(power.gameObject, power.transform.position.x);
            }

            float[] times = spawned.Values.ToArray();
            // Sixty seconds at 15 to 24 s apart allows between two and four spawns.
            Assert.InRange(times.Length, 2, 4);
            Assert.True(times[0] < 25);
            for (int i = 1; i < times.Length; i++)
                Assert.InRange(times[i] - times[i - 1], 15, 25);
            // Every power-up must sit at x of about ±7, on either side.
            Assert.All(sides.Values, x => Assert.Equal(7f, Math.Abs(x), 1));
        }

        [Fact]
        public void EachPowerUpDoesItsEffect()
        {
            Game game = InRound();
            ParkThePlayer();
            AudioSource music = game.audio.GameMusicPlayer;
            Printed();

            // Slow time: enemies stop, the music slows, the timer shows for 6 s.
            PickUp(game, 0);
            game.Wait(1);
            Assert.True(Gameplay.stopTime);
            Assert.Equal(0, Gameplay.enemySpeed);
            Assert.True(music.pitch < 1);
            Assert.Single(GameObject.FindGameObjectsWithTag("Timer"));
            Assert.Contains("[sound] tickTock", Printed());
            game.Wait(5.1f);
            Assert.False(Gameplay.stopTime);
            // When slow time ends, enemySpeed goes back to .0305.
            Assert.Equal(.0305f, Gameplay.enemySpeed);
            game.Wait(1.2f);
            // By 7.3 s after pickup the timer object must be gone.
            Assert.Empty(GameObject.FindGameObjectsWithTag("Timer"));

            // Clear: every enemy bursts.
            for (int i = 0; i < 600 && GameObject.FindGameObjectsWithTag("EnemyChar").Length == 0; i++)
                game.Frame();
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("EnemyChar"));
            PickUp(game, 1);
            Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyChar"));
            Assert.Contains("[sound] fail", Printed());

            // Bonus: five points.
            int score = Gameplay.playerScore;
            PickUp(game, 2);
            Assert.Equal(score + 5, Gameplay.playerScore);

            // Atomic: 6 s in which touched enemies burst, the music speeds up.
            PickUp(game, 3);
            game.Frame();
            Assert.True(PlayerScript.power04);
            Assert.True(Player().GetComponent<PlayerScript>().atomic.activeSelf);
            // A frame runs before the enemy is moved onto the player, so its own startup does not
            // move it back afterward.
            GameObject enemy = Object.Instantiate(game.gameplay.enemyToSpawn[0], new Vector3(0, 0, 0), Quaternion.identity);
            game.Frame();
            enemy.transform.position = Player().transform.position;
            game.Wait(.1f);
            // While atomic is active, touching the enemy destroys the enemy and the round goes on.
            Assert.False(enemy);
            Assert.True(Gameplay.gameOn);
            Assert.True(music.pitch > 1);
            // After six more seconds the atomic state and its visual must both be off.
            game.Wait(6);
            Assert.False(PlayerScript.power04);
            Assert.False(Player().GetComponent<PlayerScript>().atomic.activeSelf);
        }

        [Fact]
        public void TouchingAWallEndsTheRoundAndKeepsABeatenBestScore()
        {
            Game game = InRound();
            SaveManager.gPlusEnabled = 1;
            Gameplay.playerScore = 3;
            Printed();

            CrashIntoTheWall(game);
            // The extra frame lets the destruction that follows the crash finish before the scene
            // is checked.
            game.Frame();

            Assert.Null(Player());
            Assert.Null(GameObject.FindGameObjectWithTag("PlayerPathCircle"));
            Assert.Empty(Object.FindObjectsOfType<PointScript>());
            Assert.NotEmpty(Object.FindObjectsOfType<DestroyAfterTime>());
            string printed = Printed();
            Assert.Contains("[sound] fail", printed);
            Assert.Contains("[play games] report score 3", printed);
            // The prefs file holds tab-separated name and value lines.
            Assert.Contains("Best Score\t3", File.ReadAllText(prefs));
            Assert.Contains("Games Played\t1", File.ReadAllText(prefs));
            // The GoButton stays hidden at first and shows by .5 s.
            Assert.False(game.Find("GameGUI/GoButton").activeSelf);
            game.Wait(.5f);
            Assert.True(game.Find("GameGUI/GoButton").activeSelf);
            Assert.True(game.Find("GameGUI/BackFromGame").activeSelf);

            game.Click("GoButton");
            CrashIntoTheWall(game);
            // A second round that ends at score 0 must leave the best score at 3.
            Assert.Equal(3, SaveManager.bestScore);
        }

        [Fact]
        public void TouchingAnEnemyEndsTheRound()
        {
            Game game = InRound();
            GameObject enemy = Object.Instantiate(game.gameplay.enemyToSpawn[0], new Vector3(0, 0, 0), Quaternion.identity);
            game.Frame();

            enemy.transform.position = Player().transform.position;
            game.Wait(.1f);

            Assert.False(Gameplay.gameOn);
            // The enemy is destroyed along with the end of the round.
            Assert.False(enemy);
        }

        [Fact]
        public void TheEighthEndScreenShowsTheInterstitialOnce()
        {
            Game game = InRound();
            for (int round = 1; round <= 8; round++)
            {
                Printed();
                CrashIntoTheWall(game);
                game.Wait(1);
                // Only on the eighth end screen is the GoButton still hidden after 1 s.
                Assert.Equal(round < 8, game.Find("GameGUI/GoButton").activeSelf);
                game.Wait(1.7f);
                // By 2.7 s the interstitial must be shown exactly once, and only in round eight.
                Assert.Equal(round == 8 ? 1 : 0, Count(Printed(), "[ad] interstitial shown"));
                Assert.True(game.Click("GoButton"));
            }
            // The ad counter must be back to 0 after the interstitial.
            Assert.Equal(0, SaveManager.showAd);
        }

        [Fact]
        public void WithAdsRemovedNoInterstitialShowsAndTheBottomWallSitsLow()
        {
            Game game = new Game();
            // Recording the purchase before the first frame means the menu already starts with ads
            // removed.
            Unibiller.RecordPurchase("removeads");
            game.Frame();
            game.Click("Back");
            // Setting showAd to 7 makes this end screen the eighth, the one that would show an
            // interstitial.
            SaveManager.showAd = 7;
            Printed();
            game.Click("PlayNow");
            // Without the banner the bottom wall sits at -3.839, lower than the -3.6875 seen with
            // it.
            Assert.Equal(-3.839f, game.Find("WallsStationary/BottomWall").transform.position.y, 3);

            CrashIntoTheWall(game);
            // Three seconds covers the 2.7 s an interstitial would need.
            game.Wait(3);

            Assert.DoesNotContain("[ad]", Printed());
            Assert.True(game.Find("GameGUI/GoButton").activeSelf);
        }

        [Fact]
        public void BottomWallRisesAboveTheBannerByScreenHeight()
        {
            InRound();
            // The lowest wall sets the floor of the play area while the banner is shown.
            Assert.Equal(-3.6875f, GameObject.FindGameObjectsWithTag("Walls").Min(w => w.transform.position.y), 3);
        }

        [Fact]
        public void BackFromGameOrEscapeOnTheEndScreenReturnsToTheMenu()
        {
            // The same checks run once for the BackFromGame button and once for the Back (escape)
            // key.
            foreach (Action<Game> leave in new Action<Game>[] { g => g.Click("BackFromGame"), g => g.Back() })
            {
                File.Delete(prefs);
                Game game = InRound();
                CrashIntoTheWall(game);
                game.Wait(1.2f);
                Printed();

                leave(game);

                Assert.True(game.Find("MainMenu").activeSelf);
                // The menu must be back at its resting height, not partway through a move.
                Assert.Equal(0, game.Find("MainMenu").transform.localPosition.y);
                Assert.False(game.Find("GameGUI").activeSelf);
                Assert.False(game.Find("WallsStationary").activeSelf);
                Assert.Contains("[ad] banner hidden", Printed());
                // The ended flag must be cleared so that the next round starts cleanly.
                Assert.False(game.ended);
            }
        }

        [Fact]
        public void WhooshStillSoundsAfterGlassBreaks()
        {
            Game game = InRound();
            for (int i = 0; i < 5; i++)
                AudioManager.Instance.PlayGlassBreak();
            Printed();

            game.Tap();
            game.Wait(.2f);
            game.Tap();

            // Both taps, .2 s apart, must each produce a whoosh.
            Assert.True(Count(Printed(), "[sound] whoosh") >= 2);
        }
    }
}
