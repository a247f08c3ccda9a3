/*
 * Drives the game through Game and checks its main menu: first and later launches, the sign-in
 * prompt, the options slide, the sound switches, Google Play, links and sharing, the remove-ads
 * purchase, quitting, the stretch for the screen's shape, the menu animations and saved settings.
 * GameTest gives each test an empty prefs file, so its first Launch counts as the first opening. A
 * second Launch in the same test reads what the first one saved, and deleting the file in between
 * makes it a first launch again. Results are read from objects found by path, SaveManager's
 * statics, the prefs file's tab-separated lines and what the program prints.
 */
using System.IO;
using GameStart;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void FirstLaunchSavesDefaultsAndOpensTheMenuWithTheSignInPrompt()
        {
            // The prefs file is still empty here, so this launch is the first opening: the saved
            // count is 1 and the sign-in prompt covers the menu.
            Game game = Launch();

            Assert.Contains("Times Opened\t1", File.ReadAllText(prefs));
            Assert.Contains("AudioEnabled\t1", File.ReadAllText(prefs));
            Assert.True(game.Find("MainMenu").activeSelf);
            Assert.True(game.Find("SignInPrompt").activeSelf);
            Assert.False(game.Find("OtherGames").activeSelf);
            Assert.True(game.audio.musicPlayer.isPlaying);
            // The walls sit at plus and minus 4 × width / height, which for 720 × 1280 gives 4 ×
            // 720 / 1280 = 2.25, the same rule the resolution theory below checks.
            Assert.Equal(-2.25f, game.Find("WallsStationary/LeftWall").transform.position.x, 3);
            Assert.Equal(2.25f, game.Find("WallsStationary/RightWall").transform.position.x, 3);
            string printed = Printed();
            Assert.Contains("[ad] banner hidden", printed);
            Assert.Contains("[billing] initialised", printed);

            // The menu's buttons wait until the prompt is answered.
            Assert.True(game.Click("Options"));
            // Click returns true even though nothing opens, so its result does not show that a
            // button acted; the checks on the menus' activeSelf do that.
            Assert.True(game.Click("PlayNow"));
            Assert.False(game.Find("OptionsMenu").activeSelf);
            Assert.False(game.Find("GameGUI").activeSelf);
        }

        [Fact]
        public void LaterLaunchReadsTheSettingsAndShowsTheOtherGamesFirst()
        {
            // The first launch turns music off in Options, which saves it, and then SaveData
            // writes the best score that was set straight into the static.
            Game first = AtMenu();
            first.Click("Options");
            first.Click("MusicEnabler");
            SaveManager.bestScore = 12;
            SaveManager.SaveData();

            // This second launch reads the file the first one wrote, so the opening count rises to
            // 2, the music stays silent and the other-games screen is shown in place of the menu
            // and the prompt.
            Game game = Launch();

            Assert.Equal(2, SaveManager.timesOpened);
            Assert.Equal(12, SaveManager.bestScore);
            Assert.False(game.audio.musicPlayer.isPlaying);
            Assert.True(game.Find("OtherGames").activeSelf);
            Assert.False(game.Find("MainMenu").activeSelf);
            Assert.False(game.Find("SignInPrompt").activeSelf);
            // Closing the other-games screen is the only step that brings the main menu up on this
            // launch.
            Assert.True(game.Click("closeOtherLORSADEX"));
            Assert.True(game.Find("MainMenu").activeSelf);
            Assert.False(game.Find("OtherGames").activeSelf);
        }

        [Fact]
        public void SignInPromptSignsInWithGPlusToggleAndClosesWithBack()
        {
            // AtMenu answered the prompt with Back, which neither signs in nor prints a sign-in
            // request.
            Game game = AtMenu();
            Assert.False(game.Find("SignInPrompt").activeSelf);
            Assert.Equal(0, SaveManager.gPlusEnabled);
            Assert.DoesNotContain("sign-in requested", Printed());

            // With the file gone the next launch is a first launch again, so the prompt returns
            // and can be answered by the toggle, which signs in and saves GplusEnabled as 1.
            File.Delete(prefs);
            game = Launch();
            Assert.True(game.Click("GPlusToggle"));

            Assert.False(game.Find("SignInPrompt").activeSelf);
            Assert.Contains("[play games] sign-in requested", Printed());
            Assert.Contains("GplusEnabled\t1", File.ReadAllText(prefs));
        }

        [Fact]
        public void OptionsSlideInWithTheBestScoreAndBackOrEscapeSlideBack()
        {
            Game game = AtMenu();
            SaveManager.bestScore = 7;

            game.Click("Options");
            Assert.False(game.Find("MainMenu").activeSelf);
            // When shown, the options menu rests at local y 0; once closed it has slid back up to
            // y 10 while the main menu returns to y 0.
            Assert.Equal(0, game.Find("OptionsMenu").transform.localPosition.y);
            // The best score is read when Options opens, so the 7 set straight into the static
            // just above is what the text shows.
            Assert.Equal("7", game.Find("OptionsMenu/BestScore").GetComponent<TextMesh>().text);

            game.Click("BackOptions");
            Assert.False(game.Find("OptionsMenu").activeSelf);
            Assert.Equal(0, game.Find("MainMenu").transform.localPosition.y);
            Assert.Equal(10, game.Find("OptionsMenu").transform.localPosition.y);

            game.Click("Options");
            // The second close goes through game.Back in place of the BackOptions button and must
            // end in the same state.
            game.Back();
            Assert.True(game.Find("MainMenu").activeSelf);
            Assert.False(game.Find("OptionsMenu").activeSelf);
        }

        [Fact]
        public void ClicksAreIgnoredWhileASlideRuns()
        {
            Game game = AtMenu();

            // Press and one Frame start the slide without waiting for it to end; BackOptions is
            // pressed while the slide still runs.
            Assert.True(game.Press("Options"));
            game.Frame();
            Assert.True(game.Press("BackOptions"));
            game.Wait(1);

            // A second later the options menu is still up and the main menu still hidden, so the
            // press made during the slide was dropped, although Press returned true.
            Assert.True(game.Find("OptionsMenu").activeSelf);
            Assert.False(game.Find("MainMenu").activeSelf);
        }

        [Fact]
        public void SoundSettingsFlipTheirSpriteAndSettingAndStopWhatPlays()
        {
            Game game = AtMenu();
            game.Click("Options");
            Printed();

            // Turning sound off changes the button's sprite, the static and the saved line
            // together.
            game.Click("AudioEnabler");
            Assert.Equal("audioOff", game.gui.audioButton.sprite.name);
            Assert.Equal(0, SaveManager.audioEnabled);
            Assert.Contains("AudioEnabled\t0", File.ReadAllText(prefs));
            game.Click("BackOptions");
            // AudioSource.Play prints a sound line, so none appearing while closing Options shows
            // that no effect is played with sound off.
            Assert.DoesNotContain("[sound]", Printed());

            game.Click("Options");
            game.Click("MusicEnabler");
            Assert.Equal("musicOff", game.gui.musicButton.sprite.name);
            Assert.Contains("MusicEnabled\t0", File.ReadAllText(prefs));
            // Turning music off also stops the music player that was already running.
            Assert.False(game.audio.musicPlayer.isPlaying);
        }

        [Fact]
        public void SoundSpriteAndSettingStayInStep()
        {
            Game game = AtMenu();
            game.Click("Options");

            // Each pass flips sound and reopens Options; after three flips sound ends off, and on
            // every pass the sprite name and the audio manager's flag must match the saved
            // setting.
            for (int i = 0; i < 3; i++)
            {
                game.Click("AudioEnabler");
                game.Click("BackOptions");
                game.Click("Options");
                Assert.Equal(SaveManager.audioEnabled == 1 ? "audioOn" : "audioOff", game.gui.audioButton.sprite.name);
                Assert.Equal(SaveManager.audioEnabled == 1, game.audio.audioEnabled);
            }
        }

        [Fact]
        public void GooglePlaySignsInAndOutAndShowsItsScreensOnlyWhenSignedIn()
        {
            Game game = AtMenu();
            Printed();

            // While signed out, the first LeaderBoards click signs in and sets gPlusEnabled to 1
            // but shows nothing; only the second click, made while signed in, shows the board.
            game.Click("LeaderBoards");
            Assert.Equal(1, SaveManager.gPlusEnabled);
            Assert.DoesNotContain("leaderboards shown", Printed());
            game.Click("LeaderBoards");
            game.Click("Achievements");
            string printed = Printed();
            Assert.Contains("[play games] leaderboards shown", printed);
            Assert.Contains("[play games] achievements shown", printed);

            game.Click("Options");
            // The toggle's sprite follows the sign-in state: signedIn before the click, and
            // signedOut after it, together with a printed sign-out and GplusEnabled saved as 0.
            Assert.Equal("signedIn", game.gui.GPlusToggleButton.sprite.name);
            game.Click("GPlusToggle");
            Assert.Equal("signedOut", game.gui.GPlusToggleButton.sprite.name);
            Assert.Contains("[play games] signed out", Printed());
            Assert.Contains("GplusEnabled\t0", File.ReadAllText(prefs));
        }

        [Fact]
        public void LinksOpenTheirPagesAndSharingGoesThroughTheShareIntent()
        {
            Game game = AtMenu();
            Printed();

            // Links come out through Application.OpenURL, which prints them with an [open] prefix;
            // sharing prints a [share] line instead.
            game.Click("RateThisApp");
            game.Click("Twitter");
            game.Click("Website");
            game.Click("TweetScore2");
            string printed = Printed();
            Assert.Contains("[open] market://details?id=com.LORSADEX.pivotreborn", printed);
            Assert.Contains("[open] http://twitter.com/cysanex", printed);
            Assert.Contains("[open] http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", printed);
            Assert.Contains("[share] Pivot Reborn on Android: Check out the addictive game", printed);
            // Opening the rating page also records RatedAlready as 1 in the file.
            Assert.Contains("RatedAlready\t1", File.ReadAllText(prefs));

            SaveManager.bestScore = 9;
            // The score share is reached after PlayNow and carries the best score, 9 here, where
            // the menu's TweetScore2 shares the plain invitation.
            game.Click("PlayNow");
            game.Click("TweetScore");
            Assert.Contains("[share] Pivot Reborn on Android: I scored 9 in", Printed());
        }

        [Fact]
        public void RemoveAdsAsksBillingAndOnlyARecordedPurchaseRemovesThem()
        {
            Game game = AtMenu();
            game.Click("Options");
            Printed();

            // Without a recorded purchase both billing requests are only printed, so NoAds stays
            // visible and NoAdsThanks stays hidden.
            game.Click("NoAds");
            game.Click("RestorePurchase");
            string printed = Printed();
            Assert.Contains("[billing] purchase of removeads requested; nothing bought", printed);
            Assert.Contains("[billing] restore requested", printed);
            Assert.True(game.Find("OptionsMenu/NoAds").activeSelf);
            Assert.False(game.Find("OptionsMenu/NoAdsThanks").activeSelf);

            File.Delete(prefs);
            // The Game is built and the purchase recorded before the first Frame, the two steps
            // Launch would run back to back, so the purchase is in place when that frame runs.
            game = new Game();
            Unibiller.RecordPurchase("removeads");
            game.Frame();
            // This is a first launch again, so Back is needed to clear the sign-in prompt before
            // Options can be clicked.
            game.Click("Back");
            Assert.True(game.Click("Options"));
            Assert.False(game.Find("OptionsMenu/NoAds").activeSelf);
            Assert.True(game.Find("OptionsMenu/NoAdsThanks").activeSelf);
            Assert.False(game.Find("OptionsMenu/AdsLocation").activeSelf);
            game.Click("BackOptions");
            Printed();
            game.Click("PlayNow");
            // With ads removed, starting a game prints no banner line.
            Assert.DoesNotContain("[ad] banner shown", Printed());
        }

        [Fact]
        public void EscapeOnTheMainMenuQuits()
        {
            Game game = AtMenu();

            // Back on the main menu ends the run: Application.Quit prints [quit] and game.ended
            // turns true.
            game.Back();

            Assert.True(game.ended);
            Assert.Contains("[quit]", Printed());
        }

        [Theory]
        [InlineData(720, 1280, 1f)]
        [InlineData(768, 1024, 4f / 3)]
        [InlineData(1000, 1000, 1.5f)]
        public void ResolutionManagerStretchesByTheScreensShape(int width, int height, float factor)
        {
            Game game = Launch(width, height);

            // The factor is 1 for 720 × 1280, 4/3 for 768 × 1024 and 1.5 for the square 1000 ×
            // 1000; the top wall's width and the Options button's x, for example −1.3 × 4/3 ≈
            // −1.733, scale with it.
            Assert.Equal(factor, game.Find("WallsStationary/TopWall").transform.localScale.x, 3);
            Assert.Equal(-1.3f * factor, game.Find("MainMenu/Options").transform.position.x, 3);
            // The left edge is −4 × width / height: −2.25, −3 and −4 for the three screens, so
            // BackOptions sits at −1.79, −2.54 and −3.54.
            float left = -4f * width / height;
            Assert.Equal(left + .46f, game.Find("OptionsMenu/BackOptions").transform.position.x, 3);
            Assert.Equal(left, game.Find("WallsStationary/LeftWall").transform.position.x, 3);
            // Only the square screen, which has no factor of its own, prints that its aspect ratio
            // was not found.
            Assert.Equal(factor == 1.5f, Printed().Contains("Aspect Ratio not found"));
        }

        [Fact]
        public void MenuAnimationsRunAsTheirCodeSays()
        {
            Game game = AtMenu();
            GameObject logo = game.Find("MainMenu/Logo");
            GameObject point = game.Find("MainMenu/MenuCircle/MenuPoint");
            // Reading material makes the renderer's own copy, so this read and the later ones see
            // the same material.
            Color circle = game.Find("MainMenu/MenuCircle").GetComponent<Renderer>().material.color;
            Vector3 logoStart = logo.transform.localPosition;
            float scale = point.transform.localScale.y;
            Quaternion turn = point.transform.rotation;

            // After 8 seconds every animated part must differ from its start: the logo's x stays
            // within ±0.2, the circle's alpha within 0.45 to 1, and the point has both rescaled
            // and turned.
            game.Wait(8);

            Assert.NotEqual(logoStart.x, logo.transform.localPosition.x);
            Assert.InRange(logo.transform.localPosition.x, -.2f, .2f);
            Assert.NotEqual(new Color(1, 1, 1), logo.GetComponent<SpriteRenderer>().color);
            Assert.NotEqual(new Color(1, 1, 1), game.Find("MainMenu/PlayNow").GetComponent<SpriteRenderer>().color);
            Assert.NotEqual(circle.a, game.Find("MainMenu/MenuCircle").GetComponent<Renderer>().material.color.a);
            Assert.InRange(game.Find("MainMenu/MenuCircle").GetComponent<Renderer>().material.color.a, .45f, 1f);
            Assert.NotEqual(scale, point.transform.localScale.y);
            Assert.NotEqual(turn.z, point.transform.rotation.z);
            // A precision of 1 rounds both values to one decimal place, so the subtitle only has
            // to be close to fully opaque.
            Assert.Equal(1f, game.Find("MainMenu/Subtitle").GetComponent<Renderer>().material.color.a, 1);
            Assert.Equal("Foreground", logo.GetComponent<Renderer>().sortingLayerName);

            // Explosions pop on the menu and each destroys itself within about two seconds.
            DestroyAfterTime[] explosions = Object.FindObjectsOfType<DestroyAfterTime>();
            // Frames are run one at a time, at most 400 of them (about 6.7 s at 1/60 s each),
            // until an explosion with DestroyAfterTime exists.
            for (int i = 0; i < 400 && explosions.Length == 0; i++)
            {
                game.Frame();
                explosions = Object.FindObjectsOfType<DestroyAfterTime>();
            }
            Assert.NotEmpty(explosions);
            game.Wait(2.1f);
            // A destroyed component turns false as a bool, so each explosion found before the wait
            // must be gone 2.1 seconds later.
            Assert.All(explosions, e => Assert.False(e));
        }

        [Fact]
        public void SavedSettingsSurviveARestart()
        {
            new Game();
            // Building a Game and loading gives the defaults, with sound and music on and Google
            // Play off, and the prefs file already exists at that point.
            SaveManager.LoadData();
            Assert.Equal(1, SaveManager.audioEnabled);
            Assert.Equal(1, SaveManager.musicEnabled);
            Assert.Equal(0, SaveManager.gPlusEnabled);
            Assert.True(File.Exists(prefs));

            SaveManager.showAd = 3;
            SaveManager.timesOpened = 4;
            SaveManager.gamesPlayed = 5;
            SaveManager.bestScore = 6;
            SaveManager.ratedAlready = 1;
            SaveManager.audioEnabled = 0;
            SaveManager.musicEnabled = 0;
            SaveManager.gPlusEnabled = 1;
            SaveManager.SaveData();

            // A new Game puts bestScore back to 0 before anything is loaded, so the eight values
            // checked next can only come from the file that SaveData wrote.
            new Game();
            Assert.Equal(0, SaveManager.bestScore);
            SaveManager.LoadData();
            Assert.Equal((3, 4, 5, 6, 1), (SaveManager.showAd, SaveManager.timesOpened, SaveManager.gamesPlayed, SaveManager.bestScore, SaveManager.ratedAlready));
            Assert.Equal((0, 0, 1), (SaveManager.audioEnabled, SaveManager.musicEnabled, SaveManager.gPlusEnabled));
        }
    }
}
