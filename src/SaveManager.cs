/*
 * Holds the game's persistent settings and counters as static ints and copies them to and from
 * PlayerPrefs. LoadData reads every key once a FirstTime marker exists; on the first run it
 * instead writes the current static values, so the field initializers (audio and music on, Play
 * Games off, adsLocation 1) become the stored defaults. SaveData writes every field and flushes at
 * once.
 */
using UnityEngine;

public static class SaveManager
{

    public static string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

    public static int showAd;
    public static int playMode;
    public static int timesOpened;
    public static int gamesPlayed;
    public static int totalPoints;
    public static int bestScore;
    public static int rateThisApp;
    public static int ratedAlready;
    /// <summary>
    /// Initial values only matter on the first run, before any key has been stored.
    /// </summary>
    public static int gPlusEnabled = 0;
    public static int adsDisabled;
    public static int audioEnabled = 1;
    public static int musicEnabled = 1;

    public static int adsLocation = 1;

    public static void LoadData()
    {
        // Every SaveData call writes FirstTime, so its presence means at least one save has
        // happened.
        if (!PlayerPrefs.HasKey("FirstTime"))
        {
            SaveData();
        }

        else
        {
            showAd = PlayerPrefs.GetInt("showAd");
            playMode = PlayerPrefs.GetInt("playMode");
            adsLocation = PlayerPrefs.GetInt("adsLocation");
            // Key strings must match SaveData exactly, spaces included; a missing key reads as 0.
            timesOpened = PlayerPrefs.GetInt("Times Opened");
            gamesPlayed = PlayerPrefs.GetInt("Games Played");
            totalPoints = PlayerPrefs.GetInt("Total Points");
            bestScore = PlayerPrefs.GetInt("Best Score");
            rateThisApp = PlayerPrefs.GetInt("RateThisApp");
            ratedAlready = PlayerPrefs.GetInt("RatedAlready");
            audioEnabled = PlayerPrefs.GetInt("AudioEnabled");
            musicEnabled = PlayerPrefs.GetInt("MusicEnabled");
            gPlusEnabled = PlayerPrefs.GetInt("GplusEnabled");
            adsDisabled = PlayerPrefs.GetInt("AdsDisabled");
        }
    }
    public static void SaveData()
    {
        PlayerPrefs.SetInt("FirstTime", 1);
        PlayerPrefs.SetInt("showAd", showAd);
        PlayerPrefs.SetInt("playMode", playMode);
        PlayerPrefs.SetInt("adsLocation", adsLocation);
        PlayerPrefs.SetInt("Times Opened", timesOpened);
        PlayerPrefs.SetInt("Games Played", gamesPlayed);
        PlayerPrefs.SetInt("Total Points", totalPoints);
        PlayerPrefs.SetInt("Best Score", bestScore);
        PlayerPrefs.SetInt("RateThisApp", rateThisApp);
        PlayerPrefs.SetInt("RatedAlready", ratedAlready);
        PlayerPrefs.SetInt("AudioEnabled", audioEnabled);
        PlayerPrefs.SetInt("MusicEnabled", musicEnabled);
        PlayerPrefs.SetInt("GplusEnabled", gPlusEnabled);
        PlayerPrefs.SetInt("AdsDisabled", adsDisabled);
        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }
}
