/*
 * Drives the game from standard input. Main builds and activates a Scene, runs ten 0.02 s frames
 * and prints the screen. It then reads one command per line until end of input, the word quit, or
 * the game's own quit request. Execute turns each line into frames to run, a mouse press, a key
 * press, an ad answer, a reflective call on a component method, or a contact with the player;
 * calls into game code go through Guard, so what they throw reaches standard error and the loop
 * goes on. An accepted command reprints the screen; a rejected one prints only its error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The host: builds the scene, runs frames of 0.02 s and turns typed commands into the taps,
    /// clicks, keys, contacts and ad answers that a phone and the engine would deliver.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Game time each frame advances by: the ten start-up frames cover 0.2 s, and "frames 50"
        /// covers one second.
        /// </summary>
        private const float Step = 0.02f;

        /// <summary>
        /// Types named in click and touch commands are looked up only in the assembly that defines
        /// StartGame.
        /// </summary>
        private static readonly Assembly Game = typeof(StartGame).Assembly;

        /// <summary>
        /// Set once in Main before any command is read; Touch, InScene and PrintScreen read its
        /// player, prefab root, tower and panels.
        /// </summary>
        private static Scene scene;

        public static int Main(string[] args)
        {
            // The first argument, when given, names the file the engine keeps player prefs in;
            // otherwise it is PlayerPrefs.txt.
            EngineHost.SetPlayerPrefsFile(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
            scene = new Scene();
            scene.Build();
            scene.Activate();
            // The first screen shows the game's state after its first 0.2 s of game time.
            Run(10);
            PrintScreen();

            string line;
            // The quit request is checked before each read, so once the game quits the loop ends
            // without waiting for another line; end of input (null) also ends it.
            while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0)
                {
                    continue;
                }
                if (line == "quit")
                {
                    break;
                }
                // RemoveEmptyEntries collapses runs of spaces, and the trimmed line is not empty,
                // so words always has at least one entry, which Execute relies on when it reads
                // words[0].
                string error = Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                if (error != null)
                {
                    Console.WriteLine(error);
                    // Every rejected command fails before any frame runs or game code is called,
                    // so nothing has changed and the screen is not reprinted.
                    continue;
                }
                PrintScreen();
            }
            return 0;
        }

        /// <summary>
        /// Runs n frames, stopping early once the game asked to quit.
        /// </summary>
        private static void Run(int n)
        {
            for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
            {
                EngineHost.Frame(Step);
            }
        }

        /// <summary>
        /// Carries out one command; returns null, or the line that says why it could not.
        /// </summary>
        private static string Execute(string[] words)
        {
            // Rebuilt with single spaces, so "tap" matches however it was spaced, and Click and
            // Touch can cut the six-character "click " or "touch " prefix from it.
            string line = string.Join(" ", words);
            // arg is the second word only when there are exactly two words; "frames 5 6" leaves it
            // empty, so the parse fails and the line is unknown.
            string arg = words.Length == 2 ? words[1] : "";
            string[] ad = arg.Split(',');
            int n;
            KeyCode key;
            // n may be 0: "frames 0" runs nothing but still reprints the screen and the clips
            // played.
            if (words[0] == "frames" && int.TryParse(arg, out n) && n >= 0)
            {
                Run(n);
            }
            else if (line == "tap")
            {
                EngineHost.PressMouseButton(0);
                Run(1);
            }
            else if (words[0] == "key" && Enum.TryParse(arg, true, out key) && Enum.IsDefined(typeof(KeyCode), key))
            {
                // Enum.TryParse ignores case but also accepts numeric strings, so the IsDefined
                // test rejects a number that names no KeyCode.
                EngineHost.PressKey(key);
                Run(1);
            }
            else if (words[0] == "ad" && ad.Length == 2 && int.TryParse(ad[0], out n) && ad[1].Length > 0)
            {
                // This branch needs an arg of exactly two comma-separated parts, an integer then a
                // non-empty string, such as "ad 3,x"; the whole arg goes to AndroidCallBack
                // unchanged. If no ADControl instance exists, the null access happens inside the
                // lambda and Guard reports it.
                Guard(() => ADControl.Instance.AndroidCallBack(arg));
                Run(1);
            }
            else if (words[0] == "click")
            {
                return Click(words, line);
            }
            else if (words[0] == "touch")
            {
                return Touch(words, line);
            }
            else
            {
                return "Unknown command: " + line;
            }
            return null;
        }

        private static string Click(string[] words, string line)
        {
            // The split is at the last dot, so "click Ns.Menu.Open 2" gives the type "Ns.Menu" and
            // the method "Open"; dot <= 0 rejects a word with no dot or with an empty type part.
            int dot = words.Length >= 2 ? words[1].LastIndexOf('.') : -1;
            int n;
            if (dot <= 0 || !Index(words, 2, out n))
            {
                return "Unknown command: " + line;
            }
            Type type = FindType(words[1].Substring(0, dot));
            // Only a public instance method with no parameters matches; a trailing dot gives an
            // empty method name, nothing matches, and the command reports Not found.
            MethodInfo method = type == null ? null : type.GetMethod(words[1].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
            // Only components on objects active in hierarchy can be clicked; n picks among them as
            // Pick counts.
            MonoBehaviour target = method == null ? null : Pick(Find(type, true), n);
            if (target == null)
            {
                // Substring(6) drops "click ", so the message repeats what was asked for.
                return "Not found: " + line.Substring(6);
            }
            // Reflection wraps anything the method throws in a TargetInvocationException, which
            // Guard unwraps before printing.
            Guard(() => method.Invoke(target, null));
            Run(1);
            return null;
        }

        private static string Touch(string[] words, string line)
        {
            int n;
            if (words.Length < 2 || !Index(words, 2, out n))
            {
                return "Unknown command: " + line;
            }
            // Unlike click, touch reaches any in-scene component, active or not; templates under
            // Prefabs are still left out.
            Type type = FindType(words[1]);
            MonoBehaviour target = type == null ? null : Pick(Find(type, false), n);
            if (target == null)
            {
                return "Not found: " + line.Substring(6);
            }
            GameObject go = target.gameObject;
            // The player is moved onto the target first, so the handlers see it at the contact
            // point.
            scene.Player.position = go.transform.position;
            // Both messages go out, collision first and then trigger, with the player's collider
            // as the other party, so the target reacts through whichever handler it has.
            Guard(() => go.SendMessage("OnCollisionEnter", new Collision(scene.PlayerCollider)));
            Guard(() => go.SendMessage("OnTriggerEnter", scene.PlayerCollider));
            Run(1);
            return null;
        }

        /// <summary>
        /// The optional count at words[at]: 0 when absent, false when not a number from 1.
        /// </summary>
        private static bool Index(string[] words, int at, out int n)
        {
            // With at = 2: ["click","A.B"] gives n = 0 and true; ["click","A.B","3"] gives 3; "0",
            // "-1", "x" or a fourth word gives false.
            n = 0;
            if (words.Length == at)
            {
                return true;
            }
            return words.Length == at + 1 && int.TryParse(words[at], out n) && n >= 1;
        }

        private static Type FindType(string name)
        {
            // Assembly.GetType matches case-sensitively on the full name, including any namespace.
            Type type = Game.GetType(name);
            // A type that is not a MonoBehaviour resolves to null and so reports Not found.
            return type != null && typeof(MonoBehaviour).IsAssignableFrom(type) ? type : null;
        }

        /// <summary>
        /// The components of that type in creation order: on active objects, or (activeOnly
        /// false) on any live object of the scene, the prefabs left out.
        /// </summary>
        private static List<MonoBehaviour> Find(Type type, bool activeOnly)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in new List<GameObject>(EngineHost.Objects))
            {
                // The active-only test needs no InScene check: the Prefabs root is inactive, so
                // nothing under it is active in hierarchy.
                if (go == null || (activeOnly ? !go.activeInHierarchy : !InScene(go)))
                {
                    continue;
                }
                foreach (MonoBehaviour component in go.GetComponents<MonoBehaviour>())
                {
                    // IsInstanceOfType also matches subclasses of the named type.
                    if (type.IsInstanceOfType(component))
                    {
                        found.Add(component);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The n-th, counted from 1; 0 gives the newest.
        /// </summary>
        private static MonoBehaviour Pick(List<MonoBehaviour> found, int n)
        {
            // With three found: n = 0 gives the third, n = 2 the second, and n = 4 gives null.
            if (n == 0)
            {
                return found.Count > 0 ? found[found.Count - 1] : null;
            }
            return n <= found.Count ? found[n - 1] : null;
        }

        private static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            // Climbs to the root; the object is a template exactly when that root is
            // scene.Prefabs.
            while (t.parent != null)
            {
                t = t.parent;
            }
            return t.gameObject != scene.Prefabs;
        }

        /// <summary>
        /// A call into the game from the host; what it throws goes to standard error.
        /// </summary>
        private static void Guard(Action call)
        {
            try
            {
                call();
            }
            catch (Exception e)
            {
                // Exceptions from method.Invoke arrive wrapped, so the inner one is printed to
                // show the game's own exception.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                // Standard error keeps these reports apart from the screen lines on standard
                // output.
                Console.Error.WriteLine(inner);
            }
        }

        private static void PrintScreen()
        {
            // Windows and then tips print in the order Scene built them; inactive ones print
            // nothing.
            foreach (UIWindow window in scene.Windows)
            {
                PrintPanel(window.gameObject);
            }
            foreach (UITip tip in scene.Tips)
            {
                PrintPanel(tip.gameObject);
            }

            int bricks = 0;
            int landed = 0;
            // Only direct children of the tower count; a child is a brick when it has BrickRotate
            // and counts as landed when that brick's state is Pass.
            for (int i = 0; i < scene.Tower.childCount; i++)
            {
                BrickRotate brick = scene.Tower.GetChild(i).GetComponent<BrickRotate>();
                if (brick != null)
                {
                    bricks++;
                    if (brick.state == BrickState.Pass)
                    {
                        landed++;
                    }
                }
            }
            string player = PlayerControl.Instance != null ? PlayerControl.Instance.state.ToString() : "-";
            ThemeSystem theme = ThemeSystem.Instance;
            PlayerModeSystem model = PlayerModeSystem.Instance;
            // gems and lines count in-scene objects whether active or not, so the Jewel and
            // PassLine templates under Prefabs are not counted; asset names pass through NameOf.
            Console.WriteLine("View: player=" + player + " bricks=" + bricks + " landed=" + landed
                + " gems=" + Find(typeof(JewelTrigger), false).Count
                + " lines=" + Find(typeof(PassLineTrigger), false).Count
                + " sky=" + NameOf(scene.Skybox.material)
                + " board=" + NameOf(theme != null ? theme.loadMode : null)
                + " particles=" + NameOf(theme != null ? theme.particleObj : null)
                + " model=" + NameOf(model != null ? model.playerModer : null));

            StringBuilder clips = new StringBuilder("Clips:");
            List<AudioClip> played = EngineHost.TakePlayedClips();
            foreach (AudioClip clip in played)
            {
                clips.Append(" ").Append(NameOf(clip));
            }
            // Prints "Clips: -" when the list is empty, otherwise the name of each clip in the
            // list.
            Console.WriteLine(played.Count > 0 ? clips.ToString() : "Clips: -");
        }

        /// <summary>
        /// One line for a shown window or tip: its name, then name=text for each active Text in it,
        /// and the name of each active Image, with =sprite and ~fill when it has them.
        /// </summary>
        private static void PrintPanel(GameObject panel)
        {
            // A hidden panel prints no line at all.
            if (!panel.activeInHierarchy)
            {
                return;
            }
            StringBuilder line = new StringBuilder(panel.name + ":");
            AppendTexts(panel.transform, line);
            Console.WriteLine(line.ToString());
        }

        private static void AppendTexts(Transform t, StringBuilder line)
        {
            // An inactive object ends the walk for its whole subtree.
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Text text in t.gameObject.GetComponents<Text>())
            {
                // A disabled Text or Image is skipped even when its object is active.
                if (text.enabled)
                {
                    line.Append(" ").Append(t.gameObject.name).Append("=").Append(text.text);
                }
            }
            foreach (Image image in t.gameObject.GetComponents<Image>())
            {
                if (image.enabled)
                {
                    line.Append(" ").Append(t.gameObject.name);
                    line.Append(image.sprite != null ? "=" + image.sprite.name : "");
                    // The fill shows only below 1, with two decimals in invariant culture: an
                    // image named Ring filled 0.333 with no sprite adds " Ring~0.33", and one with
                    // sprite S at full fill adds " Ring=S".
                    line.Append(image.fillAmount < 1 ? "~" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "");
                }
            }
            // Children go depth first in child order, so the parts of a line follow the hierarchy.
            for (int i = 0; i < t.childCount; i++)
            {
                AppendTexts(t.GetChild(i), line);
            }
        }

        private static string NameOf(Object o)
        {
            // Every "(Clone)" is removed, so copies print under their template's name; a null
            // object prints "-".
            return o == null ? "-" : o.name.Replace("(Clone)", "");
        }
    }
}
