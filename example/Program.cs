/*
 * Runs the game from a console, one typed command per line. Main first sends engine log output to
 * standard error and points the engine's quit callback at a shared flag. It then calls Start,
 * which loads the first scene and runs frames until the first view is open. After that it reads
 * lines until the flag is set or input ends. Each line goes to Run, which dispatches on the first
 * word, does the work through Place, Click or State, and advances the engine by frames so the
 * command's effects are applied before the next line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Starts the game as Unity would (the first scene, then the frame loop) and reads typed commands
/// from standard input; see the README for the commands.
/// </summary>
public static class Program
{
    /// <summary>
    /// Set by the quit command and by the engine's quit callback; Main checks it before reading
    /// each line, so a quit takes effect once the current command has finished.
    /// </summary>
    static bool quit;

    /// <summary>
    /// Always returns 0, whether input ended or a quit was requested.
    /// </summary>
    public static int Main(string[] args)
    {
        // UTF-8 without a byte-order mark, so the output carries no BOM bytes and non-ASCII label
        // text in State's output prints as text.
        Console.OutputEncoding = new UTF8Encoding(false);
        // Plain log messages go to standard error as they are, and other log types are tagged with
        // their name, for example "[Warning] text". Standard output is left for command replies.
        Debug.Sink = (type, text) => Console.Error.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
        EngineHost.OnQuit = () => quit = true;
        Start();
        Console.WriteLine("ready: the menu is up. Commands: open, click, key, frames, state, items, quit");
        string line;
        // ReadLine returns null at end of input, which ends the loop just as a quit does.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped, so a command script can carry its
            // own comments.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            // A failing command only prints an error; the loop goes on with the next line.
            try { Run(line); }
            catch (Exception ex)
            {
                // Click calls its method through reflection, which wraps the method's own
                // exception in TargetInvocationException. Unwrapping it reports the real type and
                // message, and the full trace goes to standard error.
                if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
                Console.Error.WriteLine(ex);
            }
        }
        // Reached both after quit and at end of input, so preferences are written either way.
        PlayerPrefs.Save();
        Console.WriteLine("bye");
        return 0;
    }

    /// <summary>Loads the first scene and runs frames until the menu's first view is open.</summary>
    public static void Start()
    {
        // Played at a desk with a keyboard, as in the editor: the race reads the keys, not touches.
        EngineHost.Platform = RuntimePlatform.WindowsEditor;
        // Scene builders are registered before LoadScene asks for the First scene by name.
        Scenes.Register();
        EngineHost.LoadScene(Scenes.First);
        // Waits at most 600 frames for a UIManager with a first view. If neither appears, the loop
        // stops quietly, and the 30 frames below still run.
        for (int i = 0; i < 600 && (UIManager.instance == null || UIManager.GetFirstView() == null); i++)
            EngineHost.Frame();
        EngineHost.Frames(30);
    }

    public static void Run(string line)
    {
        // Runs of spaces and tabs count as one separator, so "click  MenuView\tOnStart" gives
        // three words. words[0] always exists because Main skips empty lines. A missing later
        // argument throws IndexOutOfRangeException, which Main reports.
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "open":
                UIManager.OpenView(words[1], "None");
                // One frame after opening, so the view has been processed before the next command.
                EngineHost.Frame();
                break;
            case "click":
                Click(words[1], words[2], words.Skip(3).ToArray());
                EngineHost.Frame();
                break;
            case "key":
                // The key name is parsed case-insensitively, so "key space" names KeyCode.Space.
                // The key is pressed, held for the given number of frames (1 by default), then
                // released. For example, "key LeftArrow 20" holds the key for 20 frames.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                EngineHost.PressKey(key);
                EngineHost.HoldKey(key, true);
                EngineHost.Frames(words.Length > 2 ? int.Parse(words[2]) : 1);
                EngineHost.HoldKey(key, false);
                break;
            case "frames":
                // Runs the given number of frames with no input.
                EngineHost.Frames(int.Parse(words[1]));
                break;
            case "state":
                Console.Write(State());
                break;
            case "items":
                // Each id must parse as an int; a non-number throws and skips the remaining ids.
                foreach (string id in words.Skip(1))
                {
                    Item item = DataItemCenter.GetItem(int.Parse(id));
                    Console.WriteLine(item == null ? id + ": no such item" : string.Format("{0} {1}: count {2}, level {3}", item.itemId, item.name, item.Count, item.Level));
                }
                break;
            case "place":
                // place takes an id, then optional ahead and x values, defaulting to 10 and 0.
                // They are parsed with the invariant culture, so "2.5" works under any locale.
                Place(words[1], words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 10f, words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : 0f);
                EngineHost.Frame();
                break;
            case "quit":
                quit = true;
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>Places an item of the race ahead metres in front of the player, x metres to its right, on the chunk there.</summary>
    public static BaseItem Place(string itemId, float ahead, float x)
    {
        // Only a running race has an avatar; on the menu this throws.
        if (CharHelper.GetAvatar() == null) throw new InvalidOperationException("no race is running");
        // The offset is added along world x and z, not along the avatar's facing. With the avatar
        // at (0,0,100), "place coin 10 2" puts the item at (2,0,110).
        Vector3 position = CharHelper.GetAvatarPosition() + new Vector3(x, 0, ahead);
        BaseItem item = ItemFactory.Instance.CreateItem(itemId, position, Quaternion.identity, Vector3.one, false);
        if (item == null) throw new ArgumentException("no item " + itemId);
        // The chunk is looked up at the item's own position. When one is found, the item takes
        // that chunk's index and joins the chunk's behaviour; otherwise it stays attached to no
        // chunk.
        TrackChunk chunk = TrackManager.Instance.CurrentPath.GetChunkBelowInfo(position).chunk;
        if (chunk != null)
        {
            item.trackCount = chunk.index;
            TrackManager.Instance.CurrentPath.GetChunkBehavior(chunk).AddItem(item);
        }
        return item;
    }

    /// <summary>Calls a method on the open view (or one of its children) as a button would.</summary>
    public static void Click(string view, string method, string[] args)
    {
        GameObject obj = UIManager.FindOpenView(view);
        if (obj == null) throw new ArgumentException(view + " is not open");
        // Inactive children are searched too. The first component, in hierarchy order from the
        // view's root, whose type has a method of that name taking exactly as many parameters as
        // arguments is the one called. Reflection's GetMethod throws AmbiguousMatchException when
        // a type has several methods of that name.
        foreach (MonoBehaviour mb in obj.GetComponentsInChildren<MonoBehaviour>(true))
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null || m.GetParameters().Length != args.Length) continue;
            // Enum arguments are matched by member name, case-sensitively. All others go through
            // Convert.ChangeType with the invariant culture, so "3" becomes the int 3 and "true"
            // becomes a bool.
            object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i]) : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // Only the first matching component is called; the method returns straight after it.
            m.Invoke(mb, values);
            return;
        }
        throw new ArgumentException(view + " has no " + method + " with " + args.Length + " arguments");
    }

    /// <summary>The screen: the open views, top last, with their label texts and active objects.</summary>
    public static string State()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("scene ").Append(Application.loadedLevelName).Append('\n');
        // Before the menu scene there is no UIManager, so only the scene line is printed.
        if (UIManager.instance == null) return sb.ToString();
        // Only the direct children of the UIManager are checked, in child order, and only those
        // CheckOpenView reports as open are listed. Every view prefab carries a UIPanel, which
        // supplies the depth.
        foreach (Transform view in UIManager.instance.transform)
        {
            if (!UIManager.CheckOpenView(view.name)) continue;
            sb.Append("== ").Append(view.name).Append(" (depth ").Append(view.GetComponent<UIPanel>().depth).Append(")\n");
            StringBuilder active = new StringBuilder();
            Describe(view, "", sb, active);
            sb.Append("   active: ").Append(active.ToString().Trim()).Append('\n');
        }
        // Only active alert tips are found, and their line breaks print as " / ".
        foreach (AlertTip tip in UIManager.instance.GetComponentsInChildren<AlertTip>())
            sb.Append("alert: ").Append(tip.tipLab.text.Replace("\n", " / ")).Append('\n');
        return sb.ToString();
    }

    /// <summary>
    /// Walks the hierarchy depth-first. labels receives one line per non-empty label, sprite or
    /// number, keyed by a slash-separated path such as "Buttons/Start". active receives the name of
    /// every visible object.
    /// </summary>
    static void Describe(Transform t, string path, StringBuilder labels, StringBuilder active)
    {
        foreach (Transform c in t)
        {
            // An inactive object, or one outside the visible area of its parent's panel, is
            // skipped together with everything below it, because the recursion happens further
            // down.
            if (!c.gameObject.activeInHierarchy || !c.parent.GetComponentInParent<UIPanel>().IsVisible(c.position)) continue;
            string p = path.Length == 0 ? c.name : path + "/" + c.name;
            active.Append(c.name).Append(' ');
            UILabel label = c.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0)
                labels.Append("   ").Append(p).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
            UISprite sprite = c.GetComponent<UISprite>();
            // Sprites under a UINum are left out here, since the number's own line already shows
            // them as digits.
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName) && c.GetComponentInParent<UINum>() == null)
                labels.Append("   ").Append(p).Append(": [").Append(sprite.spriteName).Append("]\n");
            UINum num = c.GetComponent<UINum>();
            if (num != null)
                labels.Append("   ").Append(p).Append(": #").Append(Digits(num)).Append('\n');
            Describe(c, p, labels, active);
        }
    }

    /// <summary>The number a UINum draws: one sprite per character, each named by the font and its character.</summary>
    public static string Digits(UINum num)
    {
        // Takes the last character of each non-empty sprite name among the active sprites. Sprites
        // "num_1" and "num_0" give "10".
        return string.Concat(num.GetComponentsInChildren<UISprite>().Where(d => d.spriteName.Length > 0).Select(d => d.spriteName[d.spriteName.Length - 1]));
    }
}
