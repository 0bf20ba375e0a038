// The host's commands: each typed line becomes input, a click, a reported contact or a push,
// then the frames run and the screen is printed (scene, visible texts, clickable buttons).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Turns each typed command into simulated input, steps the frames, then prints the scene name,
    /// the visible texts and the clickable buttons.
    /// </summary>
    public class Driver
    {
        public Driver()
        {
            // Scenes are registered first so that loading "Splash" by name finds its builder.
            Scenes.RegisterAll();
            World.Reset();
            SceneManager.LoadScene("Splash");
            // One step runs the first frame, so the first command already sees the Splash scene.
            World.Step();
        }

        /// <summary>Runs one command; false when the host should stop.</summary>
        public bool Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // A blank line does nothing and prints nothing.
            if (words.Length == 0) return true;
            try
            {
                switch (words[0])
                {
                    case "quit": return false;
                    case "show": break;
                    case "wait": Wait(Number(words[1])); break;
                    case "tap":
                        // Both coordinates are needed. With none, or with only one, the tap lands
                        // at the screen centre.
                        Vector2 at = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : new Vector2(Screen.width / 2f, Screen.height / 2f);
                        // Down and up go in separate steps, so one frame sees the pointer held
                        // before it is released.
                        Input.SetMouse(true, at);
                        World.Step();
                        Input.SetMouse(false, at);
                        World.Step();
                        break;
                    case "press": Input.SetMouse(true, new Vector2(Number(words[1]), Number(words[2]))); World.Step(); break;
                    // Release keeps the last pointer position. Only "press" moves it.
                    case "release": Input.SetMouse(false, Input.mousePosition); World.Step(); break;
                    // The touch id is cut to an integer, so "1.7" becomes touch 1.
                    case "touch": Input.SetTouch((int)Number(words[1]), new Vector2(Number(words[2]), Number(words[3]))); World.Step(); break;
                    case "lift": Input.LiftTouch((int)Number(words[1])); World.Step(); break;
                    case "click": Click(words[1]); World.Step(); break;
                    case "contact": World.Contact(Find(words[1]), Find(words[2])); World.Step(); break;
                    case "push": Find(words[1]).GetComponent<Rigidbody2D>().velocity = new Vector2(Number(words[2]), Number(words[3])); World.Step(); break;
                    // An unknown command prints no screen.
                    default: Console.WriteLine("unknown command: " + words[0]); return true;
                }
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
            {
                // Missing words, unparsable numbers and unknown names are reported, and the screen
                // is not printed. Any other exception still propagates.
                Console.WriteLine("can't do that: " + e.Message);
                return true;
            }
            Show();
            return true;
        }

        public void Wait(float seconds)
        {
            // Frames are the rounded ratio of seconds to frame time. With a frame time of 0.02,
            // "wait 0.5" runs 25 steps. A negative time, or one under half a frame, runs none.
            for (int frames = (int)Math.Round(seconds / World.FrameTime); frames > 0; frames--) World.Step();
        }

        public void Show()
        {
            Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]");
            foreach (GameObject go in World.AllObjects.Where(o => o.activeInHierarchy))
            {
                Text text = go.GetComponent<Text>();
                // A text is listed only if it is enabled, active, not fully transparent and on
                // screen. An empty text is still listed.
                if (text != null && text.enabled && text.color.a > 0f && OnScreen(go)) Console.WriteLine("  " + go.name + ": " + text.text);
            }
            List<string> buttons = new List<string>();
            foreach (GameObject go in World.AllObjects.Where(o => o.activeInHierarchy))
            {
                Selectable s = go.GetComponent<Selectable>();
                // Toggles are listed with their state, for example "muteToggle(on)".
                if (s != null && Clickable(s)) buttons.Add(s is Toggle ? go.name + (((Toggle)s).isOn ? "(on)" : "(off)") : go.name);
            }
            Console.WriteLine("  buttons: " + string.Join(", ", buttons));
        }

        /// <summary>Within the main camera's view (panels are slid off to the side to hide them).</summary>
        private static bool OnScreen(GameObject go)
        {
            Camera camera = Camera.main;
            // With no main camera, everything counts as on screen.
            if (camera == null) return true;
            Vector3 offset = go.transform.position - camera.transform.position;
            float halfHeight = camera.orthographicSize;
            // The half-width is the orthographic half-height times the aspect ratio. With a size
            // of 5 on a 1080×1920 screen, the limits are 2.8125 across and 5 up. Only the object's
            // pivot is tested, not its bounds.
            return Math.Abs(offset.x) <= halfHeight * Screen.width / Screen.height && Math.Abs(offset.y) <= halfHeight;
        }

        private static float Number(string word)
        {
            return float.Parse(word, CultureInfo.InvariantCulture);
        }

        private static GameObject Find(string name)
        {
            // If several active objects share a name, the first in World.AllObjects wins. Inactive
            // objects are never found.
            GameObject found = World.AllObjects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
            if (found == null) throw new ArgumentException("no active object named " + name);
            return found;
        }

        /// <summary>As the event system: only an enabled, interactable one under interactable groups.</summary>
        private static bool Clickable(Selectable s)
        {
            // Any CanvasGroup on the object or an ancestor with interactable off blocks the click.
            if (!s.enabled || !s.interactable || !s.gameObject.activeInHierarchy || !OnScreen(s.gameObject)) return false;
            for (Transform t = s.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.interactable) return false;
            }
            return true;
        }

        private static void Click(string name)
        {
            // Objects with the name but no Selectable are skipped, so a label that shares a
            // button's name does not hide the button.
            Selectable s = World.AllObjects.Where(o => o.activeInHierarchy && o.name == name).Select(o => o.GetComponent<Selectable>()).FirstOrDefault(c => c != null);
            if (s == null) throw new ArgumentException("no active button named " + name);
            if (!Clickable(s))
            {
                // A refused click still steps a frame and prints the screen.
                Console.WriteLine("refused: " + name + " can't be clicked now");
                return;
            }
            // A toggle is flipped as a click would flip it. Setting isOn raises its
            // onValueChanged.
            if (s is Toggle) ((Toggle)s).isOn = !((Toggle)s).isOn;
            else ((Button)s).onClick.Invoke();
        }
    }
}
