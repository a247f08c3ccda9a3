// The start: does the host's part that a Unity scene would do. It builds in code the plainest
// objects that the scripts of src/ expect (art and sound are blank named placeholders) and runs
// the engine stand-in's frames from typed commands: click NAME, tap, back, wait SECONDS, screen,
// quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameStart
{
    /// <summary>
    /// Owns one built scene and drives it. The constructor restores the scripts' statics and builds
    /// the objects, Run turns typed words into mouse or key input plus frames, and Describe reads
    /// the scene back as text. Frames advance only through Frame, which stops for good once ended
    /// is set.
    /// </summary>
    public class Game
    {
        public GUIManager gui;
        public Gameplay gameplay;
        public AudioManager audio;
        /// <summary>
        /// Set by the quit command or by Application.quitting. Once it is true, Frame runs nothing
        /// and Program's loop stops reading commands.
        /// </summary>
        public bool ended;
        /// <summary>
        /// Keyed by the slash-joined path that Make builds from the parents, so the two buttons
        /// named GPlusToggle stay apart as "OptionsMenu/GPlusToggle" and
        /// "SignInPrompt/GPlusToggle". A second object with the same path would replace the first
        /// entry.
        /// </summary>
        readonly Dictionary<string, GameObject> built = new Dictionary<string, GameObject>();
        /// <summary>
        /// Each static field of the scripts, paired with the value it held when the module loaded.
        /// Every new Game writes these values back.
        /// </summary>
        static List<(FieldInfo, object)> initialStatics;

        /// <summary>
        /// A fresh start of the program: the scripts' static fields as the process began, an empty
        /// scene, prefs read again from their file, then the objects built. No frame runs yet.
        /// </summary>
        public Game(int width = 720, int height = 1280)
        {
            // The statics are restored before the scene is reset and rebuilt, so a second Game in
            // the same process starts from the same static flags that Settle and Describe read. A
            // field that holds an object gets back the same object, so changes made inside that
            // object are not undone.
            foreach (var (field, value) in initialStatics)
                field.SetValue(null, value);
            Engine.Reset();
            Screen.SetResolution(width, height, true);
            // A quit raised through the engine also stops frames and the command loop, just as the
            // quit command does.
            Application.quitting += () => ended = true;
            Build();
        }

        /// <summary>
        /// Runs once, when the assembly loads and before any Game exists. Reading a field first
        /// runs its type's static initializers, so the kept value is the one those initializers
        /// set.
        /// </summary>
        [ModuleInitializer]
        internal static void KeepInitialStatics()
        {
            // Only types in the global namespace are read, and compiler-made helper types are
            // skipped. Constants and readonly fields are left out because SetValue cannot reassign
            // them. DeclaredOnly takes each field from the type that declares it.
            initialStatics = typeof(Game).Assembly.GetTypes()
                .Where(t => t.Namespace == null && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly)
                .Select(f => (f, f.GetValue(null)))
                .ToList();
        }

        /// <summary>An object the start built, by its path of names, such as "OptionsMenu/GPlusToggle".</summary>
        public GameObject Find(string path)
        {
            // An unknown path throws KeyNotFoundException. A root object's key is its bare name,
            // such as "Gameplay".
            return built[path];
        }

        #region Commands

        /// <summary>Runs one typed command; false for an unknown one.</summary>
        public bool Run(string command)
        {
            // The line splits into at most two parts, the verb and everything after it, so "wait
            // 1.5" gives ["wait", "1.5"]. A blank line gives no words.
            string[] words = command.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // With no words the switch tests "", which matches no case, so Run returns false.
            switch (words.Length == 0 ? "" : words[0])
            {
                case "click" when words.Length == 2:
                    Click(words[1]);
                    return true;
                case "tap":
                    Tap();
                    return true;
                case "back":
                    Back();
                    return true;
                // Invariant culture makes "0.5" parse the same on every machine. A number that
                // fails to parse falls through to false, so Program prints the usage line.
                case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    Wait(seconds);
                    return true;
                // Runs nothing. Program prints Describe after every command that succeeds, so this
                // command only asks for that print.
                case "screen":
                    return true;
                // Ends the session at once, without running a frame.
                case "quit":
                    ended = true;
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Advances the engine by one frame. After ended is set, calls do nothing.
        /// </summary>
        public void Frame()
        {
            if (!ended)
                Engine.Step();
        }

        public void Wait(float seconds)
        {
            // Counts 60 frames per second of waiting, with the total rounded. For example, wait
            // 0.5 runs 30 frames, wait 2.5 runs 150, and wait 0.005 (0.3 frames) runs none. A
            // negative time also runs none.
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame();
        }

        /// <summary>Presses and releases the active button of that name, then lets a slide finish.</summary>
        public bool Click(string name)
        {
            // When no button is found, false is returned without settling.
            if (!Press(name))
                return false;
            Settle();
            return true;
        }

        /// <summary>Presses and releases the active button of that name; false if none is shown.</summary>
        public bool Press(string name)
        {
            // Takes the first active Button-tagged object with that name. If both GPlusToggle
            // buttons are active, the one that FindGameObjectsWithTag lists first is pressed.
            GameObject button = GameObject.FindGameObjectsWithTag("Button").FirstOrDefault(b => b.name == name);
            if (button == null)
            {
                Console.WriteLine("no active button named " + name);
                return false;
            }
            // The button's world position is turned into a screen point, so the press reaches the
            // scripts as a touch at that spot would.
            PressAt(Camera.main.WorldToScreenPoint(button.transform.position));
            return true;
        }

        /// <summary>A press and release where no button is.</summary>
        public void Tap()
        {
            // Spots as fractions of the screen, tried in order: the center, below it, above it,
            // left, then right. On 720x1280 the first spot is (360, 640).
            var spots = new[] { (0.5f, 0.5f), (0.5f, 0.35f), (0.5f, 0.65f), (0.2f, 0.5f), (0.8f, 0.5f) };
            // A zero-length cast with distance 0.1 on every layer (-1) checks what lies under each
            // spot. Only 2D colliders count, and of the objects built here only the buttons have
            // BoxCollider2D. If all five spots are covered, First throws
            // InvalidOperationException.
            Vector3 spot = spots.Select(s => new Vector3(s.Item1 * Screen.width, s.Item2 * Screen.height, 0))
                .First(p => Physics2D.Raycast(Camera.main.ScreenToWorldPoint(p), new Vector2(0, 0), .1f, -1).collider == null);
            PressAt(spot);
        }

        /// <summary>
        /// The button is down for one frame and up for the next, so the scripts see both a press
        /// frame and a release frame. The mouse position stays where it was set.
        /// </summary>
        void PressAt(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.SetMouseButton(true);
            Frame();
            Input.SetMouseButton(false);
            Frame();
        }

        /// <summary>The Android back key (Escape), then lets a slide finish.</summary>
        public void Back()
        {
            // The key is set before a single frame, so that frame's scripts can see Escape.
            Input.SetKeyDown(KeyCode.Escape);
            Frame();
            Settle();
        }

        /// <summary>Runs frames while the menus slide.</summary>
        void Settle()
        {
            // Stops as soon as none of the six static slide flags is set, so it runs no frames if
            // the press started no slide. The cap of 300 frames, which Wait would count as 5
            // seconds, keeps a flag that never clears from hanging the session.
            for (int i = 0; i < 300 && !ended && (GUIManager.mainToOptions || GUIManager.optionsToMain || GUIManager.mainToGameplay
                || GUIManager.gameplayToMain || GUIManager.backFromTheGame || Gameplay.backToMainCheck); i++)
                Frame();
        }

        /// <summary>The active buttons, the music playing, the active texts and, with the game GUI shown, the round.</summary>
        public string Describe()
        {
            // The output looks like "buttons: PlayNow AudioEnabler[audioOn]", one line each for
            // buttons, music and texts, plus a round line while the game GUI is shown.
            var s = new StringBuilder("buttons:");
            foreach (GameObject b in GameObject.FindGameObjectsWithTag("Button"))
            {
                // Every object that Button makes has a SpriteRenderer, and it has no sprite until
                // one is set.
                Sprite sprite = b.GetComponent<SpriteRenderer>().sprite;
                // Unity's object-to-bool test treats a missing sprite as false, so such a button
                // prints with no brackets.
                s.Append(' ').Append(b.name).Append(sprite ? "[" + sprite.name + "]" : "");
            }
            s.Append("\nmusic:");
            // musicPlayer is also used as GameMusicPlayer2, so both music fields print under the
            // one clip name. The pitch is printed, to two decimals, only when it is not 1.
            foreach (AudioSource music in new[] { audio.musicPlayer, audio.GameMusicPlayer }.Where(m => m.isPlaying))
                s.Append(' ').Append(music.clip.name).Append(music.pitch == 1 ? "" : "(pitch " + music.pitch.ToString("F2", CultureInfo.InvariantCulture) + ")");
            s.Append("\ntexts:");
            // Lists every TextMesh found, such as BestScore, NoAdsThanks, Score and HighScore.
            foreach (TextMesh t in Object.FindObjectsOfType<TextMesh>())
                s.Append(' ').Append(t.name).Append("=\"").Append(t.text).Append('"');
            if (gui.gameGUI.activeSelf)
            {
                // Prints the x of the left and right walls and the y of Gameplay's bottom wall,
                // each to two decimals.
                s.Append("\nround: score ").Append(Gameplay.playerScore).Append(string.Format(CultureInfo.InvariantCulture,
                    ", walls x {0:F2} {1:F2} y {2:F2}", gui.leftWall.transform.position.x, gui.rightWall.transform.position.x, gameplay.bottomWall.transform.position.y));
                GameObject player = GameObject.FindGameObjectWithTag("PlayerChar");
                // The round reads as over when gameOn is false or no PlayerChar object is found,
                // and then the saved best score is shown.
                if (!Gameplay.gameOn || player == null)
                    s.Append(", over; best ").Append(SaveManager.bestScore);
                else
                {
                    // Player is built as a child 0.54 above PlayerPathCircle, so "around" prints
                    // the position of the circle it hangs from.
                    s.Append(", player ").Append(player.transform.position).Append(" around ").Append(player.transform.parent.position);
                    foreach (PointScript p in Object.FindObjectsOfType<PointScript>())
                        s.Append(", point ").Append(p.transform.position);
                    // Only root enemies are listed: Frost also carries the EnemyChar tag but sits
                    // under Enemy04. Removing "(Clone)" turns "Enemy03(Clone)" into "Enemy03".
                    foreach (GameObject e in GameObject.FindGameObjectsWithTag("EnemyChar").Where(e => e.transform.parent == null))
                        s.Append(", ").Append(e.name.Replace("(Clone)", "")).Append(' ').Append(e.transform.position);
                    // Every power-up prefab carries Power01Script, so the tag is what tells the
                    // kinds apart, for example "Power03".
                    foreach (Power01Script p in Object.FindObjectsOfType<Power01Script>())
                        s.Append(", ").Append(p.tag).Append(' ').Append(p.transform.position);
                    // DestroyAfterTime is only on the Explosion prefab, so each live explosion
                    // prints as a burst.
                    foreach (DestroyAfterTime e in Object.FindObjectsOfType<DestroyAfterTime>())
                        s.Append(", burst ").Append(e.transform.position);
                }
            }
            return s.ToString();
        }

        #endregion

        #region Objects

        /// <summary>
        /// The parent is set before localPosition, so x, y and z are relative to the parent. The
        /// path key is worked out from the parents as they stand at creation.
        /// </summary>
        GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
        {
            var g = new GameObject(name);
            if (parent != null)
                g.transform.parent = parent.transform;
            g.transform.localPosition = new Vector3(x, y, z);
            if (tag != null)
                g.tag = tag;
            built[parent == null ? name : Path(parent) + "/" + name] = g;
            return g;
        }

        /// <summary>
        /// Walks up through the parents to the root. For example, the thanks text gives
        /// "OptionsMenu/NoAdsThanks".
        /// </summary>
        static string Path(GameObject g)
        {
            return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
        }

        /// <summary>
        /// The "Button" tag is what Press and Describe look for. The BoxCollider2D, 1.2 by 0.6
        /// world units by default, is what Tap's cast sees. The sprite starts empty.
        /// </summary>
        GameObject Button(string name, GameObject panel, float x, float y, float width = 1.2f, float height = .6f)
        {
            GameObject b = Make(name, panel, x, y, 0, "Button");
            b.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
            b.AddComponent<SpriteRenderer>();
            return b;
        }

        GameObject Art(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
        {
            GameObject g = Make(name, parent, x, y, 0, tag);
            g.AddComponent<SpriteRenderer>();
            return g;
        }

        TextMesh Text(string name, GameObject panel, float x, float y)
        {
            return Make(name, panel, x, y).AddComponent<TextMesh>();
        }

        /// <summary>
        /// A 3D SphereCollider of the given radius, then the script. The script is returned so its
        /// fields can be set.
        /// </summary>
        T Sphere<T>(GameObject g, float radius) where T : MonoBehaviour, new()
        {
            g.AddComponent<SphereCollider>().radius = radius;
            return g.AddComponent<T>();
        }

        /// <summary>
        /// Each sprite has only a name, which Describe prints in brackets for the button showing
        /// it.
        /// </summary>
        static Sprite[] Sprites(params string[] names)
        {
            return names.Select(n => new Sprite { name = n }).ToArray();
        }

        static AudioClip Clip(string name)
        {
            return new AudioClip { name = name };
        }

        /// <summary>
        /// Each source lives on its own child of the AudioManager object, named after it. clip is
        /// null when no name is given.
        /// </summary>
        AudioSource Source(GameObject parent, string name, string clip = null)
        {
            AudioSource source = Make(name, parent).AddComponent<AudioSource>();
            source.clip = clip == null ? null : Clip(clip);
            return source;
        }

        /// <summary>
        /// White followed by eight hues, each channel multiplied by shade. For example, shade 0.6
        /// turns (1, 0.3, 0.3) into (0.6, 0.18, 0.18).
        /// </summary>
        static Color[] Palette(float shade)
        {
            return new[] { new Color(1, 1, 1), new Color(1, .3f, .3f), new Color(1, .6f, .2f), new Color(1, 1, .3f), new Color(.3f, 1, .3f),
                new Color(.2f, 1, 1), new Color(.3f, .5f, 1), new Color(.7f, .3f, 1), new Color(1, .4f, .8f) }
                .Select(c => new Color(c.r * shade, c.g * shade, c.b * shade)).ToArray();
        }

        /// <summary>
        /// No frame runs during Build, so every field set below is in place before any script's
        /// frame.
        /// </summary>
        void Build()
        {
            // Managers first, in this order: GUIManager loads the saved settings in its Start
            // before AudioManager reads them in its own.
            gui = Make("GUIManager").AddComponent<GUIManager>();
            // Kept because every AudioSource below is created as its child.
            GameObject audioObject = Make("AudioManager");
            audio = audioObject.AddComponent<AudioManager>();
            InputManager input = Make("InputManager").AddComponent<InputManager>();
            gameplay = Make("Gameplay").AddComponent<Gameplay>();
            ResolutionManager resolution = Make("ResolutionManager").AddComponent<ResolutionManager>();
            // Starts empty; WallColors and WallColors2 are added once the walls exist.
            GameObject wallPainter = Make("WallColors");

            // The MainCamera tag lets Camera.main find it for Press and Tap. As an orthographic
            // view, size 4 spans 8 units in height; at 720x1280 the width is 8 × 720 / 1280 = 4.5,
            // from -2.25 to 2.25, the x of the side walls.
            GameObject camera = Make("Main Camera", null, 0, 0, -35, "MainCamera");
            camera.AddComponent<Camera>().orthographicSize = 4;

            // Prefabs
            GameObject explosion = Engine.Prefab(Art("Explosion"));
            explosion.AddComponent<DestroyAfterTime>();
            FadeAfterTime fade = explosion.AddComponent<FadeAfterTime>();
            fade.howLong = .5f;
            GameObject timer = Engine.Prefab(Art("TimerParticle", null, 0, 0, "Timer"));
            timer.AddComponent<FadeAfterTime>();

            // The prefab is the circle; the Player object spawns as its child.
            GameObject playerPrefab = Engine.Prefab(Art("PlayerPathCircle", null, 0, 0, "PlayerPathCircle"));
            GameObject playerChar = Art("Player", playerPrefab, 0, .54f, "PlayerChar");
            PlayerScript playerScript = Sphere<PlayerScript>(playerChar, .15f);
            playerScript.explosion = explosion;
            playerScript.atomic = Art("Atomic", playerChar);
            playerScript.turnParticleEmitter = Art("TurnParticle", playerChar);

            GameObject point = Engine.Prefab(Art("GamePoint"));
            Sphere<PointScript>(point, .15f).gamePointExplode = explosion;
            ExpandContract pulse = point.AddComponent<ExpandContract>();
            pulse.lowScale = .9f;
            pulse.highScale = 1.1f;

            // enemies[i] is named Enemy0(i+1). The first two both get Enemy02Script.
            var enemies = new GameObject[6];
            for (int i = 0; i < 6; i++)
                enemies[i] = Engine.Prefab(Art("Enemy0" + (i + 1), null, 0, 0, "EnemyChar"));
            Sphere<Enemy02Script>(enemies[0], .15f).explosion = explosion;
            Sphere<Enemy02Script>(enemies[1], .15f).explosion = explosion;
            Sphere<Enemy03Script>(enemies[2], .15f).explosion = explosion;
            Sphere<Enemy04Script>(enemies[3], .15f).explosion = explosion;
            // Frost hangs under Enemy04 with its own EnemyChar tag and a small scale, and carries
            // the large-radius Enemy04Special collider.
            GameObject frost = Art("Frost", enemies[3], 0, 0, "EnemyChar");
            frost.transform.localScale = new Vector3(.15f, .15f, .15f);
            Sphere<Enemy04Special>(frost, 2.75f);
            Sphere<Enemy05Script>(enemies[4], .15f).explosion = explosion;
            enemies[4].AddComponent<Enemy05Special>();
            Sphere<Enemy06Script>(enemies[5], .15f).explosion = explosion;

            // Six prefabs but four tags: PowerUp05 is tagged Power01 and PowerUp06 Power03. All of
            // them share Power01Script.
            string[] powerTags = { "Power01", "Power02", "Power03", "Power04", "Power01", "Power03" };
            var powers = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                powers[i] = Engine.Prefab(Art("PowerUp0" + (i + 1), null, 0, 0, powerTags[i]));
                Power01Script power = Sphere<Power01Script>(powers[i], .2f);
                power.explosion = explosion;
                power.timerParticle = timer;
            }

            // Main menu, with its decorations
            GameObject mainMenu = Make("MainMenu");
            // Starts at the lower-left corner, xMin and yMin, of the box that logoMovement is
            // given.
            GameObject logo = Art("Logo", mainMenu, -.2f, 2.4f);
            SquaredLogoMovement logoMovement = logo.AddComponent<SquaredLogoMovement>();
            logoMovement.speed = .005f;
            logoMovement.xMin = -.2f;
            logoMovement.xMax = .2f;
            logoMovement.yMin = 2.4f;
            logoMovement.yMax = 2.8f;
            logoMovement.colors = Palette(1);
            logoMovement.logos = new[] { logo.transform };
            SetRenderingLayer layer = logo.AddComponent<SetRenderingLayer>();
            layer.sortingLayer = "Foreground";
            layer.sortingOrder = 2;
            GameObject menuCircle = Art("MenuCircle", mainMenu, 0, .6f);
            menuCircle.AddComponent<FadeInOut>();
            GameObject menuPoint = Art("MenuPoint", menuCircle, 0, 1);
            menuPoint.AddComponent<SimpleRotate>().speed = 3;
            ExpandContract menuPulse = menuPoint.AddComponent<ExpandContract>();
            menuPulse.lowScale = .9f;
            menuPulse.highScale = 1.1f;
            FadeInAfterTime subtitle = Art("Subtitle", mainMenu, 0, 1.9f).AddComponent<FadeInAfterTime>();
            subtitle.howLong = 1;
            subtitle.max = 1;
            // Indices matter: the ResolutionManager below takes [0] PlayNow to center and [1],
            // [3], [4], [6], the buttons at x ±1.3, to reposition.
            GameObject[] menuButtons =
            {
                Button("PlayNow", mainMenu, 0, -1, 1.6f), Button("Options", mainMenu, -1.3f, -2, 1),
                Button("LeaderBoards", mainMenu, 0, -2, 1), Button("Achievements", mainMenu, 1.3f, -2, 1),
                Button("RateThisApp", mainMenu, -1.3f, -3, 1), Button("TweetScore2", mainMenu, 0, -3, 1),
                Button("Twitter", mainMenu, 1.3f, -3, 1), Button("Website", mainMenu, 0, -3.7f, 1, .4f)
            };
            TitleScreenButtonColors buttonColors = mainMenu.AddComponent<TitleScreenButtonColors>();
            buttonColors.colors = Palette(1);
            buttonColors.buttons = menuButtons.Select(b => b.transform).ToArray();
            mainMenu.AddComponent<explosionSpawner>().explosion = explosion;

            // Options, waiting above the screen
            GameObject options = Make("OptionsMenu", null, 0, 10);
            options.SetActive(false);
            gui.playerBestScoreText = Text("BestScore", options, 0, 2.8f);
            gui.audioButtonTextures = Sprites("audioOn", "audioOff");
            gui.audioButton = Button("AudioEnabler", options, -.8f, 1.5f).GetComponent<SpriteRenderer>();
            gui.musicButtonTextures = Sprites("musicOn", "musicOff");
            gui.musicButton = Button("MusicEnabler", options, .8f, 1.5f).GetComponent<SpriteRenderer>();
            gui.GPlusToggleButtonTextures = Sprites("signedIn", "signedOut");
            gui.GPlusToggleButton = Button("GPlusToggle", options, 0, .5f).GetComponent<SpriteRenderer>();
            // The NoAds button and the NoAdsThanks text share the spot (-0.8, -0.5).
            gui.noAds = Button("NoAds", options, -.8f, -.5f).transform;
            TextMesh thanks = Text("NoAdsThanks", options, -.8f, -.5f);
            thanks.text = "Thank you!";
            gui.noAdsThanks = thanks.transform;
            Button("RestorePurchase", options, .8f, -.5f);
            gui.adsLocationButtonTextures = Sprites("adsBottom", "adsTop");
            gui.adsLocationButton = Button("AdsLocation", options, 0, -1.5f).GetComponent<SpriteRenderer>();
            GameObject backOptions = Button("BackOptions", options, 0, 3.5f, .8f, .5f);
            // Index 0 is the first name given to Sprites, so the options start as audio on, music
            // on, signedOut and adsBottom.
            gui.audioButton.sprite = gui.audioButtonTextures[0];
            gui.musicButton.sprite = gui.musicButtonTextures[0];
            gui.GPlusToggleButton.sprite = gui.GPlusToggleButtonTextures[1];
            gui.adsLocationButton.sprite = gui.adsLocationButtonTextures[0];

            // The game GUI
            GameObject gameGUI = Make("GameGUI");
            gameGUI.SetActive(false);
            GameObject score = Make("Score", gameGUI, 0, 3.2f);
            GameObject highScore = Make("HighScore", gameGUI, 0, 2.6f);
            // The Score object is also handed to gui and gameplay as scoreVisible.
            gameplay.playerScoreText = score.AddComponent<TextMesh>();
            gameplay.playerHighScoreText = highScore.AddComponent<TextMesh>();
            gameplay.replayButton = Button("GoButton", gameGUI, 0, -2.6f);
            gameplay.backButton = Button("BackFromGame", gameGUI, 0, 3.5f, .8f, .5f);
            // No script field takes this button; it is reached only by its name.
            Button("TweetScore", gameGUI, 1.6f, 3.5f, .8f, .5f);

            // The other-games panel and the prompts, in front of the menu
            GameObject otherGames = Make("OtherGames");
            otherGames.SetActive(false);
            Button("closeOtherLORSADEX", otherGames, 0, -3, 1.6f);
            // At z -1 the prompts sit nearer the camera (z -35) than the menus at z 0.
            GameObject signIn = Make("SignInPrompt", null, 0, 0, -1);
            signIn.SetActive(false);
            // Same name as the options button; Find tells them apart by path.
            Button("GPlusToggle", signIn, -.8f, .4f);
            Button("Back", signIn, .8f, .4f);
            GameObject rate = Make("RatePrompt", null, 0, 0, -1);
            rate.SetActive(false);
            Button("RateThisApp2", rate, -.8f, .4f);
            Button("BackRate", rate, .8f, .4f);

            // Walls, shown during a round; the bottom one is Gameplay's
            GameObject walls = Make("WallsStationary");
            walls.SetActive(false);
            // The side walls sit at ±2.25, the edges of a 9:16 view. Their colliders below are 0.2
            // wide and 10 tall, and the ends are 5 wide.
            GameObject[] sides = { Art("LeftWall", walls, -2.25f, 0, "Walls"), Art("RightWall", walls, 2.25f, 0, "Walls") };
            GameObject[] ends = { Art("TopWall", walls, 0, 4, "Walls"), Art("BottomWall", walls, 0, -3.69f, "Walls") };
            foreach (GameObject side in sides)
                side.AddComponent<BoxCollider>().size = new Vector3(.2f, 10, 1);
            foreach (GameObject end in ends)
                end.AddComponent<BoxCollider>().size = new Vector3(5, .2f, 1);
            // The sides take the full palette, while the top and bottom take a darker palette at
            // 0.6 shade.
            WallColors wallColors = wallPainter.AddComponent<WallColors>();
            wallColors.colors = Palette(1);
            wallColors.white = new Color(1, 1, 1);
            wallColors.walls = sides.Select(w => w.transform).ToArray();
            WallColors2 wallColors2 = wallPainter.AddComponent<WallColors2>();
            wallColors2.colors = Palette(.6f);
            wallColors2.walls = ends.Select(w => w.transform).ToArray();

            // Sound: every player on its own object
            audio.musicPlayer = Source(audioObject, "MenuMusic", "menuMusic1");
            // Both fields hold one AudioSource; gui and gameplay also get its object as
            // GameMusicPlayer2.
            audio.GameMusicPlayer2 = audio.musicPlayer;
            audio.GameMusicPlayer = Source(audioObject, "GameMusic", "gameMusic");
            audio.buttonPlayer = Source(audioObject, "ButtonPlayer");
            audio.ScorePlayer = Source(audioObject, "ScorePlayer");
            audio.FailPlayer = Source(audioObject, "FailPlayer");
            audio.GlassBreakPlayer = Source(audioObject, "GlassBreakPlayer");
            audio.ExpandPopPlayer = Source(audioObject, "ExpandPopPlayer");
            audio.TickTockPlayer = Source(audioObject, "TickTockPlayer");
            audio.AtomicPlayer = Source(audioObject, "AtomicPlayer");
            audio.WhooshPlayer = Source(audioObject, "WhooshPlayer");
            audio.WhooshPlayer2 = Source(audioObject, "WhooshPlayer2");
            audio.WhooshPlayer3 = Source(audioObject, "WhooshPlayer3");
            audio.WhooshPlayer4 = Source(audioObject, "WhooshPlayer4");
            audio.WhooshPlayer5 = Source(audioObject, "WhooshPlayer5");
            // Each Clip call makes a new AudioClip, so the "menuMusic1" in music2 is a different
            // object from the clip on MenuMusic.
            audio.menuClickClip = Clip("menuClick");
            audio.successJump = new[] { Clip("pointTop"), Clip("pointBottom") };
            audio.expandPop = Clip("expandPop");
            audio.fail = Clip("fail");
            audio.glassBreak = new[] { Clip("glassBreak1"), Clip("glassBreak2") };
            audio.tickTock = Clip("tickTock");
            audio.music2 = new[] { Clip("menuMusic1"), Clip("menuMusic2"), Clip("menuMusic3"), Clip("menuMusic4") };
            audio.atomic = Clip("atomic");
            audio.whoosh = new[] { Clip("whoosh1"), Clip("whoosh2") };

            gui.mainMenu = mainMenu;
            gui.optionsMenu = options;
            gui.gameGUI = gameGUI;
            gui.otherLORSADEX = otherGames;
            gui.scoreVisible = score;
            gui.googlePlus = signIn;
            gui.rateThisApp = rate;
            // The two back buttons, from the options and the game GUI.
            gui.toLeft = new[] { backOptions.transform, gameplay.backButton.transform };
            gui.temp = Make("Temp").transform;
            gui.wallsStationary = walls;
            gui.leftWall = sides[0];
            gui.rightWall = sides[1];
            gui.GameMusicPlayer2 = audio.musicPlayer.gameObject;
            gui.playerPathCircle = menuCircle;

            input.guiManager = gui;

            gameplay.mainCamera = camera;
            gameplay.GameMusicPlayer = audio.GameMusicPlayer.gameObject;
            gameplay.GameMusicPlayer2 = audio.musicPlayer.gameObject;
            gameplay.scoreVisible = score;
            gameplay.highScoreVisible = highScore;
            gameplay.playerToSpawn = playerPrefab;
            gameplay.gamePoint = point;
            gameplay.bottomWall = ends[1];
            gameplay.enemyToSpawn = enemies;
            gameplay.pointToSpawn = powers;

            // Factors stretch what was laid out for 9:16 to the screen's own shape.
            resolution.toScale = ends.Select(w => w.transform).ToArray();
            // PlayNow is the only button to center; the four side buttons are the ones
            // repositioned.
            resolution.toReposition = new[] { menuButtons[1].transform, menuButtons[3].transform, menuButtons[4].transform, menuButtons[6].transform };
            resolution.toCenter = new[] { menuButtons[0].transform };
            // Each factor is a width-to-height ratio divided by 9/16. For example, 4/5 gives 0.8 /
            // 0.5625 ≈ 1.422, 3/4 ≈ 1.333, 2/3 ≈ 1.185, 10/16 ≈ 1.111, 3/5 ≈ 1.067, and 16/9 gives
            // 1.7778 / 0.5625 ≈ 3.160.
            const float nineBySixteen = 9f / 16;
            resolution.scale4x5 = (4f / 5) / nineBySixteen;
            resolution.scale3x4 = (3f / 4) / nineBySixteen;
            resolution.scale2x3 = (2f / 3) / nineBySixteen;
            resolution.scale10x16 = (10f / 16) / nineBySixteen;
            resolution.scale9x16 = 1;
            resolution.scale16x9 = (16f / 9) / nineBySixteen;
            resolution.scale3x5 = (3f / 5) / nineBySixteen;
            resolution.scaleNOOKTablet = .5858209f / nineBySixteen;
            resolution.scaleNOOKTablet2 = .5391791f / nineBySixteen;
        }

        #endregion
    }
}
