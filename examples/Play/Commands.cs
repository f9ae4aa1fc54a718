using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Play
{
    /// <summary>
    /// The player's side of the host: each command is echoed, delivered as input or a contact,
    /// then a frame of 1/60 s runs ('wait' runs as many as its seconds need).
    /// </summary>
    public static class Commands
    {
        public const float FrameTime = 1f / 60f;

        public static void Run(string line)
        {
            Console.WriteLine("> " + line);
            string[] words = line.Trim().Split(' ', 2);
            string verb = words[0];
            string rest = words.Length > 1 ? words[1].Trim() : "";
            Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

            if (Input.GetMouseButton(0) && verb != "drag")
            {
                EngineHost.Mouse(0, Input.mousePosition, false, false, true);
            }

            switch (verb)
            {
                case "":
                    return;
                case "click":
                    Click(rest);
                    break;
                case "tap":
                    EngineHost.Touch(center);
                    break;
                case "swipe" when rest == "left" || rest == "right":
                    float from = rest == "left" ? 0.75f : 0.25f;
                    EngineHost.Mouse(0, new Vector3(Screen.width * from, center.y, 0), true, true, false);
                    EngineHost.Frame(FrameTime);
                    EngineHost.Mouse(0, new Vector3(Screen.width * (1f - from), center.y, 0), false, false, true);
                    break;
                case "drag" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
                    EngineHost.Mouse(0, new Vector3(x, center.y, 0), !Input.GetMouseButton(0), true, false);
                    break;
                case "rightclick":
                    EngineHost.Mouse(1, center, true, false, false);
                    break;
                case "key" when rest == "escape":
                    EngineHost.Key(KeyCode.Escape);
                    break;
                case "hit":
                    Contact(rest, "OnCollisionEnter2D");
                    break;
                case "leave":
                    Contact(rest, "OnCollisionExit2D");
                    break;
                case "enter":
                    Contact(rest, "OnTriggerEnter2D");
                    break;
                case "event":
                    bool handled = false;
                    foreach (GameObject go in EngineHost.Objects)
                    {
                        handled |= EngineHost.SendMessage(go, rest, null);
                    }
                    if (!handled)
                    {
                        Console.WriteLine("no active object handles " + rest);
                    }
                    break;
                case "wait" when float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                    for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0 && !EngineHost.QuitRequested; frame--)
                    {
                        EngineHost.Frame(FrameTime);
                    }
                    return;
                case "screen":
                    PrintScreen();
                    break;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Console.WriteLine("unknown command: " + line.Trim());
                    break;
            }
            EngineHost.Frame(FrameTime);
        }

        private static void Click(string name)
        {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null)
            {
                Console.WriteLine("no active button named " + name);
            }
            else if (!button.interactable)
            {
                Console.WriteLine(name + " is not interactable");
            }
            else
            {
                button.onClick.Invoke();
            }
        }

        private static void Contact(string name, string message)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            GameObject other = GameObject.Find(name);
            if (player == null || other == null)
            {
                Console.WriteLine(player == null ? "no player in this scene" : "no active object named " + name);
            }
            else if (!EngineHost.Contact(player, other, message))
            {
                Console.WriteLine(name + " has no enabled collider");
            }
        }

        private static void PrintScreen()
        {
            foreach (GameObject root in EngineHost.Objects.Where(go => go.transform.parent == null).ToList())
            {
                Print(root, 0);
            }
        }

        private static void Print(GameObject go, int depth)
        {
            var line = new System.Text.StringBuilder(new string(' ', depth * 2) + go.name + " " + (Vector2)go.transform.position);
            if (go.transform.eulerAngles.z != 0)
            {
                line.Append(string.Format(CultureInfo.InvariantCulture, " rotation {0:0.0}", go.transform.eulerAngles.z));
            }
            if (go.transform.localScale.x != 1 || go.transform.localScale.y != 1)
            {
                line.Append(" scale " + (Vector2)go.transform.localScale);
            }
            Text text = go.GetComponent<Text>();
            if (text != null)
            {
                line.Append(" \"" + text.text + "\"" + (text.font.name != "Arial" ? " font " + text.font.name : "") + (text.color.ToString() != Color.white.ToString() ? " colour " + text.color : ""));
            }
            Image image = go.GetComponent<Image>();
            if (image != null)
            {
                line.Append(string.Format(CultureInfo.InvariantCulture, " fill {0:0.00}", image.fillAmount));
            }
            Button button = go.GetComponent<Button>();
            if (button != null)
            {
                line.Append(button.interactable ? " [button]" : " [button, not interactable]");
            }
            AudioSource audio = go.GetComponent<AudioSource>();
            if (audio != null && audio.clip != null)
            {
                line.Append(string.Format(CultureInfo.InvariantCulture, " music {0} volume {1:0.00}", audio.mute ? "muted" : audio.isPlaying ? "playing" : "stopped", audio.volume));
            }
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (particles != null)
            {
                line.Append(particles.isPlaying ? " particles playing" : " particles stopped");
            }
            Camera camera = go.GetComponent<Camera>();
            if (camera != null)
            {
                line.Append(" camera background " + camera.backgroundColor);
            }
            SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
            if (sprite != null && !sprite.enabled)
            {
                line.Append(" (sprite hidden)");
            }
            Console.WriteLine(line);
            foreach (Transform child in go.transform)
            {
                if (child.gameObject.activeSelf)
                {
                    Print(child.gameObject, depth + 1);
                }
            }
        }
    }
}
