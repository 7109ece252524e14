// The start: plays Unity's part for the game's scripts. It loads scene 0, runs 60 frames a second
// of game time, follows one line of standard input at a time (see the README), and after each
// prints what changed on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AdvancedUtilities.Cameras;
using Invector;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Screen screen = new Screen();
// Register assigns SceneManager.sceneLoaded to Build, which would drop any handler added earlier,
// so it must run before the += below; the combined delegate then builds each scene before this
// handler reads it.
Scenes.Register();
SceneManager.sceneLoaded += scene =>
{
    Console.WriteLine("scene " + scene.buildIndex + " " + scene.name + " loaded");
    // A read without printing records the freshly built scene as the baseline, so the next printed
    // read shows only what changed after loading, not every part the build made.
    screen.Read(false);
};
SceneManager.LoadScene(0);
Engine.RunFrame();
screen.Read(true);
string line;
// Input ends at end of stream or at a line that is just quit, with spaces around it allowed;
// PlayerPrefs is saved only after the loop.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // Everything after the first word keeps its inner spaces, so names with spaces work: for
    // "enter Gate Trigger", rest is "Gate Trigger".
    string rest = line.Trim().Substring(words[0].Length).Trim();
    try
    {
        Follow(words, rest);
    }
    catch (Exception e)
    {
        // Reflection's Invoke wraps a script's exception in a TargetInvocationException, so the
        // inner message is printed when there is one; the loop goes on and the frame after still
        // runs.
        Console.WriteLine(line.Trim() + ": " + (e.InnerException ?? e).Message);
    }
    Engine.RunFrame();
    screen.Read(true);
}
PlayerPrefs.Save();

static void Follow(string[] words, string rest)
{
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    switch (words[0])
    {
        case "wait":
            // The loop's own frame after Follow counts as the last one, hence the minus one: wait
            // 1 runs 59 frames here and 1 after, 60 in all; wait 0.5 runs 29 and 1; wait 0 or less
            // runs none here.
            for (int frames = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) * 60) - 1; frames > 0; frames--)
            {
                Engine.RunFrame();
            }
            return;
        case "enter":
        case "exit":
            // A trigger is matched by name and must be switched on itself (activeSelf, whatever
            // its parents are); the first such object is used.
            GameObject trigger = Engine.Objects.Find(o => o.name == rest && o.activeSelf);
            if (player == null || trigger == null)
            {
                Console.WriteLine(player == null ? "there is no player in this scene" : "no object " + rest + " is on in this scene");
                return;
            }
            // The player's Collider is the argument of the trigger message.
            trigger.SendMessage(words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", player.GetComponent<Collider>());
            return;
        case "on":
        case "off":
            // Unlike enter and exit, this also finds switched-off objects, which on needs in order
            // to switch them on.
            GameObject target = Engine.Objects.Find(o => o.name == rest);
            if (target == null)
            {
                Console.WriteLine("there is no object " + rest + " in this scene");
                return;
            }
            target.SetActive(words[0] == "on");
            return;
        case "anim":
            if (player == null)
            {
                Console.WriteLine("there is no player in this scene");
                return;
            }
            player.GetComponent<Animator>().Play(rest, 7);
            return;
        case "SwordsIAP":
            Console.WriteLine("the store answers that the purchase is not paid: SwordsIAP is not called");
            return;
    }
    // Any other first word is a public method name, and each later word must be an integer:
    // "BuyItem 3" calls BuyItem(3), while a word such as 2.5 throws here and the loop reports it.
    object[] numbers = words.Skip(1).Select(w => (object)int.Parse(w, CultureInfo.InvariantCulture)).ToArray();
    bool found = false;
    // The snapshot is needed because called methods can create or destroy objects, which adds to
    // or removes from Engine.Objects while it is walked.
    foreach (GameObject go in Engine.Objects.ToArray())
    {
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance);
            // Methods that MonoBehaviour itself declares, such as Invoke or StartCoroutine, are
            // never called; only the parameter count is matched, not the types.
            if (method != null && method.DeclaringType != typeof(MonoBehaviour) && method.GetParameters().Length == numbers.Length)
            {
                found = true;
                // Every matching script on every object is called, switched off or not, not just
                // the first.
                method.Invoke(script, numbers);
            }
        }
    }
    if (!found)
    {
        Console.WriteLine("no script in this scene has a public method " + words[0] + " taking " + numbers.Length + " numbers");
    }
}

// What the screen shows: objects on or off, texts, fills, sprites, buttons, bar sizes, the bloom
// and animators switched on or off, animators' controllers and integers, trails, the follow
// camera's turning and shake, what the joystick and the AI react to, the time scale and the
// ambient light.
class Screen
{
    /// <summary>
    /// Keys are the object or component itself plus a kind, so two objects with the same name stay
    /// apart; values are the line last read.
    /// </summary>
    Dictionary<(object, string), string> shown = new Dictionary<(object, string), string>();

    // Reads the screen, and prints what changed since the last read when asked to.
    public void Read(bool print)
    {
        Dictionary<(object, string), string> now = new Dictionary<(object, string), string>();
        Color light = RenderSettings.ambientLight;
        List<(object, string, string)> world = new List<(object, string, string)>
        {
            (typeof(Time), "scale", "time scale " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture)),
            (typeof(RenderSettings), "light", "ambient light " + Math.Round(light.r * 255) + " " + Math.Round(light.g * 255) + " " + Math.Round(light.b * 255))
        };
        Show(now, world, print, true);
        foreach (GameObject go in Engine.Objects)
        {
            List<(object, string, string)> parts = new List<(object, string, string)> { (go, "on", (go.activeSelf ? "+ " : "- ") + go.name) };
            foreach (Component c in go.GetComponents<Component>())
            {
                // This check stands apart from the chain below, so an Animator gets both its on or
                // off line and its controller and integer lines.
                if (c is Animator || c is PostProcessingBehaviour)
                {
                    parts.Add((c, "enabled", go.name + " " + c.GetType().Name + (((Behaviour)c).enabled ? " on" : " off")));
                }
                if (c is Text text)
                {
                    parts.Add((c, "text", go.name + ": " + text.text));
                }
                else if (c is Image image)
                {
                    // At most two decimals and no trailing zeros: 0.333 shows as 0.33 and 1 as 1.
                    parts.Add((c, "fill", go.name + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture)));
                    parts.Add((c, "sprite", go.name + " shows " + image.sprite?.name));
                    parts.Add((c, "touch", go.name + (image.raycastTarget ? " can be touched" : " can't be touched")));
                }
                else if (c is Button button)
                {
                    parts.Add((c, "button", go.name + (button.interactable ? " can be tapped" : " can't be tapped")));
                }
                else if (c is RectTransform rect)
                {
                    parts.Add((c, "size", go.name + " size " + rect.sizeDelta.x.ToString(CultureInfo.InvariantCulture) + " x " + rect.sizeDelta.y.ToString(CultureInfo.InvariantCulture)));
                }
                else if (c is Animator animator)
                {
                    parts.Add((c, "controller", go.name + " controller " + animator.runtimeAnimatorController?.name));
                    foreach (KeyValuePair<string, int> integer in animator.integers)
                    {
                        parts.Add((c, integer.Key, go.name + " " + integer.Key + " " + integer.Value));
                    }
                }
                else if (c is MeleeWeaponTrail trail)
                {
                    parts.Add((c, "trail", go.name + " trail " + (trail.Emit ? "on" : "off")));
                }
                else if (c is FollowCameraController camera)
                {
                    parts.Add((c, "turn", go.name + " turns " + camera.FollowRotation.AnglePerSecond.ToString(CultureInfo.InvariantCulture) + " degrees a second"));
                    parts.Add((c, "shake", go.name + (camera.ScreenShake.Enabled ? " shakes" : " doesn't shake")));
                }
                else if (c is v_AIMotor ai)
                {
                    parts.Add((c, "tags", go.name + " detects " + string.Join(", ", ai.tagsToDetect)));
                }
            }
            Show(now, parts, print, go.activeSelf);
        }
        // Replacing the record forgets parts of objects no longer in Engine.Objects; their going
        // prints nothing, and if such an object came back its parts would count as new.
        shown = now;
    }

    // Keeps each part; prints it when it changed, or when it is new and its object is on.
    void Show(Dictionary<(object, string), string> now, List<(object, string, string)> parts, bool print, bool on)
    {
        foreach ((object part, string kind, string value) in parts)
        {
            now[(part, kind)] = value;
            // A known part prints only when its text differs, an unknown one only when its object
            // is on. An object built off and later switched on prints its + line, while its text,
            // already known, prints only if it changed.
            if (print && (shown.TryGetValue((part, kind), out string before) ? before != value : on))
            {
                Console.WriteLine(value);
            }
        }
    }
}
