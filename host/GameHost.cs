/*
 * Runs the game from text commands instead of a live engine loop. Start picks the variant from the
 * arguments, registers the scenes and loads Loading. Run strips a # comment, splits the first word
 * from its argument and dispatches. Frames steps the engine in fixed 0.02-second frames. Ended is
 * shared state: once Quit sets it, Frames stops stepping and Run ignores every later line. Both
 * Run and Frames check Engine.QuitRequested, so a quit asked for by game code ends the run too.
 * Hit moves the sun onto a named object and sends both colliders the contact messages.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Does the engine's part: starts the game, runs frames at a fixed step and passes on the
    /// player's commands, one a line (README.md lists them).
    /// </summary>
    public static class GameHost
    {
        /// <summary>
        /// Frames runs Math.Round(seconds / Dt) frames: wait 1.5 runs 75 frames, Frames(Dt) runs
        /// one, and a negative time runs none.
        /// </summary>
        public const float Dt = 0.02f;
        const string Usage = "commands: tap, click PATH, hit NAME [side], wait SECONDS, text PATH, pause, resume, quit";

        // Set by quit, by the game's Application.Quit, or by the end of input.
        public static bool Ended { get; private set; }

        public static void Start(string[] args)
        {
            Ended = false;
            // A null args array counts as empty. Any argument equal to "dorsalio", in any case,
            // sets the flag, and it is set before Register so the Loading scene can copy it.
            Scenes.Dorsalio = Array.Exists(args ?? new string[0], a => a.Equals("dorsalio", StringComparison.OrdinalIgnoreCase));
            Scenes.Register();
            Engine.LoadScene("Loading");
        }

        public static void Frames(float seconds)
        {
            // Counts down and stops early as soon as Ended is set.
            for (int i = (int)Math.Round(seconds / Dt); i > 0 && !Ended; i--)
            {
                Engine.Frame(Dt);
                // Checked after each frame, so no further frame runs once the game has asked to
                // quit.
                if (Engine.QuitRequested)
                    Quit();
            }
        }

        public static void Run(string line)
        {
            int comment = line.IndexOf('#');
            // Everything from the first '#' onward is dropped, including any '#' inside an
            // argument.
            line = (comment < 0 ? line : line.Substring(0, comment)).Trim();
            if (Ended || line.Length == 0)
                return;
            // "hit Lava side" gives the command "hit" and the argument "Lava side"; a single word
            // gets an empty argument.
            int space = line.IndexOf(' ');
            string command = space < 0 ? line : line.Substring(0, space);
            string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
            switch (command)
            {
                case "tap":
                    // The button is held for one frame and released for the next, so the press and
                    // the release land in separate frames.
                    Engine.SetMouseButton(true);
                    Frames(Dt);
                    Engine.SetMouseButton(false);
                    Frames(Dt);
                    break;
                case "click":
                    Click(arg);
                    break;
                case "hit":
                    Hit(arg);
                    break;
                case "wait":
                    // Invariant culture means "1.5" always parses. On failure only a hint is
                    // printed and no frames run.
                    if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                        Frames(seconds);
                    else
                        Console.WriteLine("wait SECONDS: a number, e.g. wait 1.5");
                    break;
                case "text":
                    ShowText(arg);
                    break;
                case "pause":
                    Engine.Broadcast("OnApplicationPause", true);
                    break;
                case "resume":
                    Engine.Broadcast("OnApplicationPause", false);
                    break;
                case "quit":
                    Quit();
                    break;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
            // Also covers commands that run no frames, such as click or pause.
            if (Engine.QuitRequested)
                Quit();
        }

        static void Quit()
        {
            // Quit runs at most once. Main always ends with Run("quit"), and Run returns at once
            // when Ended is already set.
            if (Ended)
                return;
            // The broadcast comes before the save, so anything handlers write to PlayerPrefs is
            // saved along with the rest.
            Engine.Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
            Ended = true;
        }

        // The button at PATH does what the scene wired to it.
        static void Click(string path)
        {
            // The checks run in order: the object exists, it has a Click, any Selectable on it is
            // interactable, and it is on screen. Only then is Clicked sent, which invokes the
            // wired action.
            var go = GameObject.Find(path);
            if (go == null)
                Console.WriteLine("no active object at " + path);
            else if (go.GetComponent<Click>() == null)
                Console.WriteLine("nothing wired to " + path);
            else if (go.GetComponent<Selectable>() != null && !go.GetComponent<Selectable>().interactable)
                Console.WriteLine(path + " is not interactable");
            else if (OffScreen(go))
                Console.WriteLine(path + " is off screen");
            else
                Engine.SendMessage(go, "Clicked");
        }

        // Under a canvas the screen's middle is the canvas's origin: past the screen's edge nothing is touched.
        static bool OffScreen(GameObject go)
        {
            // Only roots whose name starts with "Canvas" are tested. Positions are measured from
            // the root, so with a screen 800 wide, an x offset beyond ±400 counts as off screen.
            var root = go.transform.root;
            var at = go.transform.position - root.position;
            return root.name.StartsWith("Canvas") && (Mathf.Abs(at.x) > Screen.width / 2f || Mathf.Abs(at.y) > Screen.height / 2f);
        }

        static void ShowText(string path)
        {
            // FindAny also finds inactive objects. The report says "shown" only when the object is
            // active in its hierarchy and the Text is enabled.
            var go = Scenes.FindAny(path);
            var text = go != null ? go.GetComponent<Text>() : null;
            if (text == null)
                Console.WriteLine("no Text at " + path);
            else
                Console.WriteLine(path + ": \"" + text.text + "\" (" + (go.activeInHierarchy && text.enabled ? "shown" : "hidden") + ")");
        }

        // The sun lands on the nearest active object named NAME ahead of it (else the one under it),
        // on top of its collider or against its side, and both get the contact the physics would send.
        static void Hit(string arg)
        {
            bool side = arg.EndsWith(" side");
            // Strips the five characters of " side", so "Lava side" becomes "Lava".
            string name = side ? arg.Substring(0, arg.Length - 5).Trim() : arg;
            var sun = GameObject.Find("CircleSun");
            var bounce = sun != null ? sun.transform.Find("BounceTrigger") : null;
            if (bounce == null || name.Length == 0)
            {
                Console.WriteLine(bounce == null ? "no sun" : "hit NAME [side]");
                return;
            }
            // Nothing moves until GameController.gameon is true.
            if (!GameObject.Find("GameController").GetComponent<GameController>().gameon)
            {
                Console.WriteLine("the sun waits for a tap");
                return;
            }
            var sunCollider = bounce.GetComponent<Collider2D>();
            float x = sunCollider.bounds.center.x;

            GameObject ahead = null, under = null;
            float aheadX = float.MaxValue;
            foreach (var go in Engine.Objects)
            {
                var col = go.activeInHierarchy && Scenes.Matches(go, name) ? ColliderOf(go) : null;
                if (col == null)
                    continue;
                var b = col.bounds;
                // An object counts as ahead only if its centre is more than 0.01 right of the
                // sun's centre x, and the nearest such object wins. Otherwise it counts as under
                // when its horizontal extent covers x; for example, a centre at 0.005 with extent
                // 0.005 covers x = 0. The first such object found is kept.
                if (b.center.x > x + 0.01f)
                {
                    if (b.center.x < aheadX)
                    {
                        ahead = go;
                        aheadX = b.center.x;
                    }
                }
                else if (under == null && Mathf.Abs(b.center.x - x) <= b.extents.x)
                    under = go;
            }
            // An object ahead is preferred over one under the sun.
            var hit = ahead ?? under;
            if (hit == null)
            {
                Console.WriteLine("no active " + name + " ahead of the sun");
                return;
            }

            var target = ColliderOf(hit);
            var tb = target.bounds;
            var sb = sunCollider.bounds;
            Vector2 normal;
            Vector3 to;
            if (side)
            {
                // If the target is right of the sun, or level with it, dir is -1 and the sun is
                // placed against its left face. The centres end up exactly one sum of half-widths
                // apart, and the normal points from the target toward the sun.
                float dir = tb.center.x >= x ? -1 : 1;
                normal = new Vector2(dir, 0);
                to = new Vector3(tb.center.x + dir * (tb.extents.x + sb.extents.x), tb.center.y, sb.center.z);
            }
            else
            {
                normal = new Vector2(0, 1);
                // The sun's bottom edge is placed on the target's top edge, and the normal points
                // up.
                to = new Vector3(tb.center.x, tb.center.y + tb.extents.y + sb.extents.y, sb.center.z);
            }
            // The whole transform moves by the collider centre's offset, so the collider lands
            // exactly at to even when it is not centred on the transform.
            sun.transform.position = sun.transform.position + (to - sb.center);
            Console.WriteLine("hit " + hit.name + " at (" + to.x.ToString("0.##", CultureInfo.InvariantCulture) + ", "
                + to.y.ToString("0.##", CultureInfo.InvariantCulture) + ")");

            // A trigger target gets OnTriggerEnter2D on both sides, each given the other's
            // collider. A solid target gets OnCollisionEnter2D instead, with the sun's normal and
            // its reverse on the target side.
            if (target.isTrigger)
            {
                Engine.SendMessage(bounce.gameObject, "OnTriggerEnter2D", target);
                Engine.SendMessage(target.gameObject, "OnTriggerEnter2D", sunCollider);
            }
            else
            {
                Engine.SendMessage(bounce.gameObject, "OnCollisionEnter2D", new Collision2D(target, normal));
                Engine.SendMessage(target.gameObject, "OnCollisionEnter2D", new Collision2D(sunCollider, new Vector2(-normal.x, -normal.y)));
            }
        }

        // Its own collider, else the first in its children, else its nearest parent's (a flag: its block's).
        static Collider2D ColliderOf(GameObject go)
        {
            // Searches the object's own collider first, then its active children depth first, then
            // each parent in turn up to the root, and returns null if all of these fail.
            var col = go.GetComponent<Collider2D>() ?? ChildCollider(go.transform);
            for (var t = go.transform.parent; col == null && t != null; t = t.parent)
                col = t.GetComponent<Collider2D>();
            return col;
        }

        static Collider2D ChildCollider(Transform t)
        {
            foreach (Transform child in t)
            {
                // Inactive children and everything below them are skipped.
                if (!child.gameObject.activeSelf)
                    continue;
                var col = child.GetComponent<Collider2D>() ?? ChildCollider(child);
                if (col != null)
                    return col;
            }
            return null;
        }
    }
}
