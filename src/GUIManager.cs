/*
 * Drives the game's menus, option toggles, banner ad, store purchase and Play Games features from
 * one MonoBehaviour. Start loads saved settings, counts the launch, starts music, activates Play
 * Games, builds a hidden bottom banner and pins side objects and walls to the screen edges.
 * InputManager hands the name of each released button to ButtonPressed, which mostly sets static
 * transition flags instead of moving panels itself. Update then animates those transitions frame
 * by frame, sliding the main and options panels 0.4 units per frame while disableTouch blocks new
 * presses, and fades out the second music player when slowMusic2 is set.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using Unibill;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class GUIManager : MonoBehaviour
{
    #region Publics

    public static bool ableToMove = true;
    public GameObject mainMenu;
    public GameObject optionsMenu;
    public GameObject gameGUI;
    public GameObject otherLORSADEX;
    public GameObject scoreVisible;
    /// <summary>
    /// When true, the next Update hides the walls and banner, shows the main menu, closes options
    /// and the game GUI, then clears this flag.
    /// </summary>
    public static bool backFromTheGame;
    public GameObject googlePlus;
    public GameObject rateThisApp;
    /// <summary>
    /// True while the Play Games or rate prompt is open; most buttons that lead elsewhere are
    /// ignored until QuestionsOFF clears it.
    /// </summary>
    public static bool questionOpen = false;
    /// <summary>
    /// Set for the length of each panel slide; InputManager skips new presses and Update ignores
    /// Escape while it is true.
    /// </summary>
    public static bool disableTouch = false;


    public SpriteRenderer GPlusToggleButton;
    /// <summary>
    /// Index 0 is the enabled look and index 1 the disabled look; ToggleRefresh and GPlusToggle
    /// both depend on this order.
    /// </summary>
    public Sprite[] GPlusToggleButtonTextures;

    public SpriteRenderer audioButton;
    /// <summary>
    /// Same order as the Play Games sprites: 0 for on, 1 for off.
    /// </summary>
    public Sprite[] audioButtonTextures;

    public SpriteRenderer musicButton;
    /// <summary>
    /// Same order: 0 for on, 1 for off.
    /// </summary>
    public Sprite[] musicButtonTextures;

    public Transform noAds;
    public Transform noAdsThanks;

    public TextMesh playerBestScoreText;

    /// <summary>
    /// Created and hidden once in AdsLocation2 during Start; shown when play begins without the
    /// removeads purchase and hidden again on return to the menu.
    /// </summary>
    BannerView bannerView;

    public SpriteRenderer adsLocationButton;
    public Sprite[] adsLocationButtonTextures;


    /// <summary>
    /// Transition requests read by Update: each stays true while its slide runs and is reset by
    /// Update when the panels arrive.
    /// </summary>
    public static bool optionsToMain = false;
    public static bool mainToOptions = false;
    public static bool mainToGameplay = false;
    public static bool gameplayToMain = false;

    /// <summary>
    /// Objects that Start places 0.46 world units right of the screen's left edge.
    /// </summary>
    public Transform[] toLeft;
    /// <summary>
    /// Scratch transform that only holds viewport-to-world results in Start.
    /// </summary>
    public Transform temp;
    public GameObject wallsStationary, leftWall, rightWall;

    public GameObject GameMusicPlayer2;
    /// <summary>
    /// When set, Update lowers the second music player's pitch by 0.025 per frame; from pitch 1
    /// that takes 40 frames to reach about 0, and on the 41st frame it stops the player, restores
    /// pitch 1 and clears this flag.
    /// </summary>
    public static bool slowMusic2 = false;

    /// <summary>
    /// Rotated by Update while the main menu is active.
    /// </summary>
    public GameObject playerPathCircle;
    #endregion

    #region Unibill vars
    static Action<UnibillState> needBillerBuy1;
    static Action<bool> needBillerReady;
    static Action<bool> purchaseAttempt2;
    static Dictionary<string, int> currencyBalances;
    #endregion

    void Start()
    {
        // Update's slide, spin and fade steps are per frame, not per second, so their speed
        // follows this frame rate cap.
        Application.targetFrameRate = 60;

        // Loading before the increment makes timesOpened count earlier launches; on the very first
        // run LoadData writes defaults with timesOpened 0, so it becomes 1 here.
        SaveManager.LoadData();

        // Both prompts start hidden; the Play Games prompt may be reopened below on first launch.
        QuestionsOFF();
        questionOpen = false;

        SaveManager.timesOpened++;
        SaveManager.SaveData();

        // Music starts only when the saved setting is exactly 1.
        if (SaveManager.musicEnabled == 1)
        {
            GameMusicPlayer2.gameObject.GetComponent<AudioSource>().Play();
        }

        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the Social platform, so the later Social calls in this class
        // go to it.
        PlayGamesPlatform.Activate();

        // First launch goes straight to the main menu; later launches show the otherLORSADEX panel
        // first, whose close button brings up the main menu.
        if (SaveManager.timesOpened == 1)
        {
            mainmenuON();
            gameGUIOFF();
            otherLORSADEX.gameObject.SetActive(false);
        }

        else
        {
            otherLORSADEX.gameObject.SetActive(true);
            mainmenuOFF();
            gameGUIOFF();
        }

        // The banner must exist before any button can call bannerView.Show.
        AdsLocation2();

        // The handler is attached before Initialise is called; its success branch is empty, so
        // readiness changes nothing here.
        Unibiller.onBillerReady += (state) =>
        {
            if (state == UnibillState.SUCCESS)
            {
            }
        };

        Unibiller.Initialise();

        // Signs in on launch only if the player enabled Play Games earlier (any nonzero saved
        // value).
        if (SaveManager.gPlusEnabled != 0)
        {
            Social.localUser.Authenticate((bool success) =>
            {
            });
        }

        // On first launch with Play Games off, the sign-in prompt opens and questionOpen holds
        // most menu buttons until it is answered.
        if (SaveManager.timesOpened == 1 && SaveManager.gPlusEnabled == 0)
        {
            questionOpen = true;
            googlePlus.gameObject.SetActive(true);
        }

        // Viewport (0,0) is the bottom-left corner; each object keeps its y, moves to 0.46 units
        // inside the left edge and gets z = 1.
        foreach (Transform objectToMove in toLeft)
        {
            temp.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
            objectToMove.position = new Vector3(temp.transform.position.x + .46f, objectToMove.position.y, 1);
        }
        // Walls sit exactly on the left and right screen edges, viewport x 0 and 1, keeping their
        // own y and z, so they follow any aspect ratio.
        temp.position = Camera.main.ViewportToWorldPoint(new Vector3(0, 0, 0));
        leftWall.transform.position = new Vector3(temp.transform.position.x, leftWall.transform.position.y, leftWall.transform.position.z);

        temp.position = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, 0));
        rightWall.transform.position = new Vector3(temp.transform.position.x, rightWall.transform.position.y, rightWall.transform.position.z);

    }

    /// <summary>
    /// Dispatches on the GameObject name of the released button sent by InputManager; a name with
    /// no case does nothing, so renaming a button object in the scene silently disconnects it.
    /// </summary>
    public void ButtonPressed(string name)
    {
        switch (name)
        {
            // Starts play and shows the banner unless removeads was bought; WallsRefresh shows the
            // walls only if the game GUI is already active.
            case "GoButton":
                if (!questionOpen)
                {

                    Gameplay.goButtonActivated = true;
                    WallsRefresh();
                    if (Unibiller.GetPurchaseCount("removeads") < 1)
                    {
                        bannerView.Show();
                    }


                }
                break;

            // ToggleRefresh first syncs the option sprites to the saved state, then the slide to
            // options runs in Update.
            case "Options":

                if (!questionOpen)
                {

                    ToggleRefresh();
                    optionsToMain = false;
                    mainToOptions = true;
                    AudioManager.Instance.PlayMenuClick();
                }
                break;

            case "RestorePurchase":
                AudioManager.Instance.PlayMenuClick();
                Unibiller.restoreTransactions();
                ToggleRefresh();
                break;

            case "Back":
                AudioManager.Instance.PlayMenuClick();
                QuestionsOFF();
                break;

            // Marks the app as rated without opening the store; ratedAlready is only written to
            // PlayerPrefs on the next SaveData call.
            case "BackRate":
                AudioManager.Instance.PlayMenuClick();
                SaveManager.ratedAlready = 1;
                QuestionsOFF();
                break;

            // Closes any prompt and requests the slide from options back to the main menu.
            case "BackOptions":

                AudioManager.Instance.PlayMenuClick();
                ToggleRefresh();
                QuestionsOFF();
                optionsToMain = true;
                mainToOptions = false;
                break;

            // Ignored while a prompt is open or while Gameplay.slowMusic is set; otherwise sets
            // Gameplay.backToMainCheck and requests the return slide.
            case "BackFromGame":
                if (!questionOpen && !Gameplay.slowMusic)
                {

                    Gameplay.backToMainCheck = true;
                    BackFromGame();
                    gameplayToMain = true;
                    WallsRefresh();
                    AudioManager.Instance.PlayMenuClick();
                }

                break;

            // StartGame activates the game GUI before WallsRefresh runs, so the stationary walls
            // are shown; the slide to gameplay then runs in Update.
            case "PlayNow":
                if (!questionOpen)
                {

                    AudioManager.Instance.PlayMenuClick();
                    StartGame();
                    mainToGameplay = true;
                    WallsRefresh();
                    Gameplay.goButtonActivated = true;
                    if (Unibiller.GetPurchaseCount("removeads") < 1)
                    {
                        bannerView.Show();
                    }


                }
                break;

            // AudioManager flips the stored setting and AudioToggle flips the sprite, so the two
            // stay matched only if they matched before.
            case "AudioEnabler":
                AudioManager.Instance.ChangeAudioState();
                AudioManager.Instance.PlayMenuClick();
                AudioToggle();
                break;

            case "MusicEnabler":
                AudioManager.Instance.ChangeMusicState();
                AudioManager.Instance.PlayMenuClick();
                MusicToggle();
                break;

            // Leaderboards and achievements open only when Play Games is enabled; otherwise the
            // press switches sign-in on instead.
            case "LeaderBoards":
                if (!questionOpen)
                {
                    LeaderBoards();
                }
                break;

            case "Achievements":
                if (!questionOpen)
                {
                    Achievements();
                }
                break;

            case "RateThisApp":
                if (!questionOpen)
                {
                    RateThisApp();
                    QuestionsOFF();
                }
                break;

            case "RateThisApp2":
                RateThisApp2();
                QuestionsOFF();
                break;

            // The store purchase starts only if removeads has not been bought; ToggleRefresh right
            // after shows the count as it stands at that moment.
            case "NoAds":
                if (!questionOpen)
                {
                    if (Unibiller.GetPurchaseCount("removeads") < 1)
                    {
                        Unibiller.initiatePurchase("removeads");
                    }
                    ToggleRefresh();
                    QuestionsOFF();
                }
                break;

            // ToggleRefresh sets the sprite from the saved flag before GPlusToggle reads that
            // sprite to decide which way to switch.
            case "GPlusToggle":
                ToggleRefresh();
                GPlusToggle();
                QuestionsOFF();
                AudioManager.Instance.PlayMenuClick();
                break;

            case "Twitter":
                Application.OpenURL("http://twitter.com/cysanex");
                break;

            // Builds share text with the best score and opens the Android share chooser; shareText
            // reads the subject and body fields set here.
            case "TweetScore":
                string score = SaveManager.bestScore.ToString();
                subject = "Pivot Reborn on Android";
                body = "I scored " + score + " in Pivot Reborn by @cysanex #android https://play.google.com/store/apps/details?id=com.LORSADEX.pivotreborn";
                shareText();
                break;
            case "TweetScore2":
                subject = "Pivot Reborn on Android";
                body = "Check out the addictive game Pivot Reborn by @cysanex on #android https://play.google.com/store/apps/details?id=com.LORSADEX.pivotreborn";
                shareText();
                break;
            case "Website":
                Application.OpenURL("http://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
                break;

            // Closes the panel shown on later launches and brings up the main menu.
            case "closeOtherLORSADEX":
                AudioManager.Instance.PlayMenuClick();
                HideOtherLORSADEX();
                break;

            case "AdsLocation":
                AdsLocation();
                break;
        }
    }

    void AdsLocation2()
    {
        // A standard banner anchored to the bottom of the screen.
        this.bannerView = new BannerView("YOUR_ADMOB_BANNER_UNIT_ID", AdSize.Banner, AdPosition.Bottom);

        // The request registers two test devices, and the banner stays hidden until play starts.
        this.bannerView.LoadAd(new AdRequest.Builder().AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").Build());
        this.bannerView.Hide();
    }

    void AdsLocation()
    {
    }

    void HideOtherLORSADEX()
    {
        otherLORSADEX.gameObject.SetActive(false);
        mainmenuON();
        optionsOFF();
        gameGUIOFF();
    }

    void StartGame()
    {
        gameGUION();
    }

    /// <summary>
    /// Sets each toggle sprite from the saved settings, where 1 selects index 0, and swaps the
    /// no-ads button for the thanks object once removeads has a purchase count of at least 1; this
    /// method hides the ads-location button but never shows it again.
    /// </summary>
    void ToggleRefresh()
    {
        if (SaveManager.gPlusEnabled == 1)
        {
            GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
        }
        else
        {
            GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
        }

        if (SaveManager.audioEnabled == 1)
        {
            audioButton.sprite = audioButtonTextures[0];
        }
        else
        {
            audioButton.sprite = audioButtonTextures[1];
        }

        if (SaveManager.musicEnabled == 1)
        {
            musicButton.sprite = musicButtonTextures[0];
        }
        else
        {
            musicButton.sprite = musicButtonTextures[1];
        }

        if (Unibiller.GetPurchaseCount("removeads") >= 1)
        {
            noAds.gameObject.SetActive(false);
            noAdsThanks.gameObject.SetActive(true);
            adsLocationButton.gameObject.SetActive(false);
        }
        else
        {
            noAds.gameObject.SetActive(true);
            noAdsThanks.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Takes the current sprite as the state: the disabled sprite means switch on, sign in and save
    /// 1; any other sprite means sign out and save 0.
    /// </summary>
    public void GPlusToggle()
    {
        if (GPlusToggleButton.sprite == GPlusToggleButtonTextures[1])
        {
            GPlusToggleButton.sprite = GPlusToggleButtonTextures[0];
            SaveManager.gPlusEnabled = 1;

            Social.localUser.Authenticate((bool success) =>
            {
            });
            Debug.Log("GooglePlus Logging In Toggle");
            SaveManager.SaveData();
        }

        else
        {
            GPlusToggleButton.sprite = GPlusToggleButtonTextures[1];
            PlayGamesPlatform.Instance.SignOut();
            Debug.Log("GooglePlus SIGN OUT");
            SaveManager.gPlusEnabled = 0;
            SaveManager.SaveData();
        }
    }

    /// <summary>
    /// Opens the store page and saves ratedAlready = 1 at once.
    /// </summary>
    public void RateThisApp()
    {
        Application.OpenURL("market://details?id=com.LORSADEX.pivotreborn");
        SaveManager.ratedAlready = 1;
        SaveManager.SaveData();
    }

    public void RateThisApp2()
    {
        Application.OpenURL("market://details?id=com.LORSADEX.pivotreborn");
        SaveManager.ratedAlready = 1;
        SaveManager.SaveData();
    }

    /// <summary>
    /// Flips the sprite between indices 0 and 1 without reading SaveManager, so it relies on the
    /// sprite already matching the setting.
    /// </summary>
    public void AudioToggle()
    {
        if (audioButton.sprite == audioButtonTextures[1])
        {
            audioButton.sprite = audioButtonTextures[0];
        }

        else
        {
            audioButton.sprite = audioButtonTextures[1];
        }
    }

    public void MusicToggle()
    {
        if (musicButton.sprite == musicButtonTextures[1])
        {
            musicButton.sprite = musicButtonTextures[0];
        }

        else
        {
            musicButton.sprite = musicButtonTextures[1];
        }
    }

    public void LeaderBoards()
    {
        if (SaveManager.gPlusEnabled != 0)
        {
            Social.ShowLeaderboardUI();
        }

        else
        {
            GPlusToggle();
        }
    }

    public void Achievements()
    {
        if (SaveManager.gPlusEnabled != 0)
        {
            Social.ShowAchievementsUI();
        }

        else
        {
            GPlusToggle();
        }
    }

    #region GUI Changers
    /// <summary>
    /// Refreshing the toggles here means the main menu always opens with the current saved state.
    /// </summary>
    public void mainmenuON()
    {
        mainMenu.gameObject.SetActive(true);
        ToggleRefresh();
    }

    public void mainmenuOFF()
    {
        mainMenu.gameObject.SetActive(false);
    }

    public void optionsON()
    {
        optionsMenu.gameObject.SetActive(true);
    }

    public void optionsOFF()
    {
        optionsMenu.gameObject.SetActive(false);
    }

    public void gameGUION()
    {
        gameGUI.gameObject.SetActive(true);
    }

    public void gameGUIOFF()
    {
        gameGUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// The stationary walls follow the game GUI's own active flag, so call this after gameGUI has
    /// been switched on or off.
    /// </summary>
    public void WallsRefresh()
    {
        if (gameGUI.gameObject.activeSelf == true)
        {
            wallsStationary.gameObject.SetActive(true);
        }

        else
        {
            wallsStationary.gameObject.SetActive(false);
        }
    }

    public static void BackFromGame()
    {
    }

    /// <summary>
    /// Hides both prompts and lifts the questionOpen gate.
    /// </summary>
    public void QuestionsOFF()
    {
        googlePlus.gameObject.SetActive(false);
        rateThisApp.gameObject.SetActive(false);
        questionOpen = false;
    }
    #endregion

    #region Update Stuff

    void Update()
    {
        if (mainMenu.gameObject.activeSelf)
        {
            // Turns 2.5 degrees per frame about z while the main menu shows, about 150 degrees per
            // second at the 60 fps cap.
            playerPathCircle.transform.Rotate(0, 0, -2.5f);
        }

        // Escape is the Android back button: it quits from the main menu, slides back from
        // options, or leaves the game GUI only when no game is running and the music is not
        // slowing; the three checks are separate ifs.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mainMenu.gameObject.activeSelf && !disableTouch)
            {
                Application.Quit();
            }

            if (optionsMenu.gameObject.activeSelf && !disableTouch)
            {
                optionsToMain = true;
            }

            if (gameGUI.gameObject.activeSelf && !disableTouch && !Gameplay.gameOn && !Gameplay.slowMusic)
            {
                Gameplay.backToMainCheck = true;
                gameplayToMain = true;
            }
        }

        // One-shot reset to the menu state, cleared after use.
        if (backFromTheGame)
        {
            wallsStationary.gameObject.SetActive(false);
            bannerView.Hide();
            mainmenuON();
            optionsOFF();
            gameGUIOFF();
            backFromTheGame = false;
        }

        // Both panels move down 0.4 per frame; options starts at y 10, so after 25 frames it is
        // about 0, below 0.06, and both snap to exact positions (main at -10, options at 0) to
        // drop float drift before touch is re-enabled.
        if (mainToOptions)
        {
            optionsON();
            playerBestScoreText.text = SaveManager.bestScore.ToString();
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y - .4f, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y - .4f, 0);

            if (optionsMenu.transform.localPosition.y < .06f)
            {
                mainmenuOFF();
                mainMenu.transform.localPosition = new Vector3(0, -10f, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 0, 0);
                disableTouch = false;
                mainToOptions = false;
            }
        }

        // Mirror of the options slide: options rises from 0 to 10 in 25 frames, passing 9.94, then
        // main snaps to 0 and options to 10.
        if (optionsToMain)
        {
            mainmenuON();
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y + .4f, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y + .4f, 0);

            if (optionsMenu.transform.localPosition.y > 9.94f)
            {
                optionsOFF();
                mainMenu.transform.localPosition = new Vector3(0, 0, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 10f, 0);
                disableTouch = false;
                optionsToMain = false;
            }
        }

        // Both panels rise 0.4 per frame until main passes 9.94, then snap to main 10 and options
        // 20.
        if (mainToGameplay)
        {
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y + .4f, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y + .4f, 0);

            if (mainMenu.transform.localPosition.y > 9.94f)
            {
                mainmenuOFF();
                mainMenu.transform.localPosition = new Vector3(0, 10f, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 20, 0);
                disableTouch = false;
                mainToGameplay = false;
            }
        }


        // Reverse of the gameplay slide: the main menu object stays inactive while it moves back
        // and is only switched on when it reaches about 0.
        if (gameplayToMain)
        {
            disableTouch = true;
            mainMenu.transform.localPosition = new Vector3(0, mainMenu.transform.localPosition.y - .4f, 0);
            optionsMenu.transform.localPosition = new Vector3(0, optionsMenu.transform.localPosition.y - .4f, 0);

            if (mainMenu.transform.localPosition.y < .06f)
            {
                mainmenuON();
                mainMenu.transform.localPosition = new Vector3(0, 0, 0);
                optionsMenu.transform.localPosition = new Vector3(0, 10f, 0);
                disableTouch = false;
                gameplayToMain = false;
            }
        }

        if (slowMusic2)
        {
            if (GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch > .01)
            {
                GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch = GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch - .025f;
            }

            else
            {
                GameMusicPlayer2.gameObject.GetComponent<AudioSource>().Stop();
                GameMusicPlayer2.gameObject.GetComponent<AudioSource>().pitch = 1;
                slowMusic2 = false;
            }
        }
    }

    /// <summary>
    /// Builds an Android ACTION_SEND intent carrying the subject and body fields as plain text and
    /// starts it through a chooser from Unity's current activity; the Java bridge calls work only
    /// in an Android player.
    /// </summary>
    public void shareText()
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

        // Unity Activity
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
        currentActivity.Call("startActivity", jChooser);
    }

    /// <summary>
    /// Filled by the TweetScore cases just before they call shareText.
    /// </summary>
    string subject = string.Empty, body = string.Empty;
    #endregion
}
