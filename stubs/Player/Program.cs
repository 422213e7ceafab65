// Stand-in for the Unity player on a phone: the program's start. It starts the game server stand-in (unless
// --server URL is given), builds the scene, runs the frame loop, and is the phone's screen and touch as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UGF = UnityGameFramework.Runtime;

public static class Program
{
    static GameScene scene;

    public static int Main(string[] args)
    {
        string server = null, script = null, data = null, network = null;
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--server") server = args[++i];
            else if (args[i] == "--script") script = args[++i];
            else if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--platform") GameConfig.plantform = (PlantForm)Enum.Parse(typeof(PlantForm), args[++i]);
            else if (args[i] == "--network") network = args[++i];
        }
        Console.OutputEncoding = Encoding.UTF8;
        Debug.Quiet = true;
        Debug.Listener = (type, message) => { if (type == LogType.Error || type == LogType.Exception) Console.WriteLine("[" + type + "] " + message); };
        scene = GameScene.Start(server, data);
        if (network != null) Application.internetReachability = network == "mobile" ? NetworkReachability.ReachableViaCarrierDataNetwork
            : network == "none" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.WriteLine("TeltaTix player, server " + scene.ServerUrl + " (commands: screen, type, click, call, tap, key, wait, see, pose, locate, quit)");
        TextReader input = script != null ? new StringReader(File.ReadAllText(script)) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (script != null) Console.WriteLine("> " + line);
            if (line.Trim() == "quit") break;
            try { Console.Write(Run(line)); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
            Wait(0.5f);
            if (Application.QuitRequested) { Console.WriteLine("(the game quit)"); break; }
        }
        scene.Stop();
        return 0;
    }

    // Runs one player command and returns what it prints.
    public static string Run(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0) return "";
        string rest = words.Count > 2 ? string.Join(" ", words.Skip(2)) : "";
        switch (words[0])
        {
            case "screen": return Screen();
            case "type":
                if (Has<InputField>(Find(words[1]).transform)?.Type(rest) != true) return "not typeable: " + words[1] + "\n";
                return "";
            case "click":
                GameObject go = Find(words[1]);
                // Every click handler on the object is called directly with null event data,
                // whether or not its component is enabled; in Unity the event system passes a
                // PointerEventData and sends the click only to handlers on active, enabled
                // components.
                foreach (var h in go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) h.OnPointerClick(null);
                return "";
            case "call": return Call(words[1], words.Skip(2).ToArray());
            // OnMouseDown is sent straight to the object's scripts here, with no collider or
            // raycast behind it; in Unity the engine sends it only when the pointer is pressed
            // over the object's collider.
            case "tap": Find(words[1]).SendMessage("OnMouseDown", null); return "";
            case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); return "";
            case "wait": Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "see": return Vuforia.VuforiaHost.See(words[1]) ? "" : "no such target: " + words[1] + "\n";
            case "pose":
                float[] p = words.Skip(1).Select(w => float.Parse(w, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                UnityEngine.XR.iOS.ArKitHost.SetPose(new Vector3(p[0], p[1], p[2]), Quaternion.Euler(0, p.Length > 3 ? p[3] : 0, 0));
                // On android the gyroscope: the reading of the phone held upright, turned by the yaw (CameraControllerByGyro converts it back).
                Quaternion upright = Quaternion.Euler(-90, 0, 0) * Quaternion.Euler(0, p.Length > 3 ? p[3] : 0, 0);
                Input.gyro.attitude = new Quaternion(-upright.x, -upright.y, upright.z, upright.w);
                return "";
            case "locate":
                AMapLocation.SetLocation(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture),
                    double.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture), words.Count > 3 ? string.Join(" ", words.Skip(3)) : "");
                return "";
            default: return "unknown command: " + words[0] + "\n";
        }
    }

    static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)(seconds / GameScene.FrameTime));
        for (int i = 0; i < frames; i++) { EngineLoop.Step(GameScene.FrameTime); System.Threading.Thread.Sleep(3); }
    }

    static List<string> Split(string line)
    {
        var words = new List<string>();
        var sb = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char c in line)
        {
            if (c == '"') { quoted = !quoted; any = true; }
            else if (char.IsWhiteSpace(c) && !quoted) { if (any) words.Add(sb.ToString()); sb.Clear(); any = false; }
            else { sb.Append(c); any = true; }
        }
        if (any) words.Add(sb.ToString());
        return words;
    }

    // The open forms, top group and top form first.
    static IEnumerable<UGF.UIForm> Forms()
    {
        var ui = UGF.GameEntry.GetComponent<UGF.UIComponent>();
        return ui.GetAllUIGroups().OrderByDescending(g => g.Depth).SelectMany(g => g.GetAllUIForms()).Cast<UGF.UIForm>();
    }

    public static string Screen()
    {
        var sb = new StringBuilder();
        foreach (var form in Forms())
        {
            sb.AppendLine("[" + form.gameObject.name + "]" + (form.gameObject.activeInHierarchy ? "" : " (hidden)"));
            Describe(form.transform, form.gameObject.name, sb);
        }
        foreach (Transform item in Signs())
        {
            sb.AppendLine("[" + item.name + "] (sign)");
            Describe(item, item.name, sb);
        }
        return sb.ToString();
    }

    // The 2-D signs of things in the world: active UI items beside the forms in their group.
    static IEnumerable<Transform> Signs()
    {
        var groups = TeltaTix.UIExtension.GetInstanceRoot(UGF.GameEntry.GetComponent<UGF.UIComponent>());
        for (int g = 0; g < groups.childCount; g++)
            foreach (Transform item in groups.GetChild(g).GetComponentsInChildren<Transform>().Where(t => t.parent == groups.GetChild(g)))
                if (item.gameObject.activeSelf && Has<UGF.UIForm>(item) == null) yield return item;
    }

    static void Describe(Transform t, string path, StringBuilder sb)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            int same = Enumerable.Range(0, i).Count(k => t.GetChild(k).name == child.name); // the n-th of same-named siblings is name#n
            string p = path + "/" + child.name + (same > 0 ? "#" + (same + 1) : "");
            InputField input = Has<InputField>(child);
            Text text = Has<Text>(child);
            Toggle toggle = Has<Toggle>(child);
            if (input != null) sb.AppendLine("  " + p + " [input] \"" + input.text + "\"");
            else if (toggle != null) sb.AppendLine("  " + p + (toggle.isOn ? " [x]" : " [ ]"));
            else if (Has<Button>(child) != null) sb.AppendLine("  " + p + " [button]");
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.AppendLine("  " + p + " \"" + text.text + "\"");
            if (input == null) Describe(child, p, sb);
        }
    }

    // A component that is there (GetComponent would grow one on a placeholder).
    static T Has<T>(Component c) where T : Component => c.GetComponents<T>().FirstOrDefault();

    // A path starts at an open form (or a sign, or any root object) and names children; no child is made up on the way.
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        Transform t = Forms().Select(f => f.transform).Concat(Signs()).FirstOrDefault(f => f.name == names[0])
            ?? EngineLoop.Roots.Select(g => g.transform).FirstOrDefault(r => r.name == names[0]);
        if (t != null) t = Walk(t, names, 1);
        if (t == null) throw new ArgumentException("nothing at " + path);
        return t.gameObject;
    }

    // Same-named siblings (clones) are each tried in turn; name#n is the n-th of them.
    static Transform Walk(Transform t, string[] names, int n)
    {
        if (n == names.Length) return t;
        string[] nth = names[n].Split('#');
        var same = Enumerable.Range(0, t.childCount).Select(t.GetChild).Where(c => c.name == nth[0]);
        if (nth.Length > 1) same = same.Skip(int.Parse(nth[1]) - 1).Take(1);
        foreach (Transform c in same)
            if (Walk(c, names, n + 1) is Transform found) return found;
        return null;
    }

    // call [PATH/]TYPE.METHOD ARGS: invokes a public method on the active component of that type, on the object at PATH if given,
    // else the topmost form's first.
    static string Call(string target, string[] args)
    {
        int dot = target.LastIndexOf('.'), slash = target.LastIndexOf('/');
        string typeName = target.Substring(slash + 1, dot - slash - 1), method = target.Substring(dot + 1);
        var candidates = slash >= 0 ? Find(target.Substring(0, slash)).GetComponents<MonoBehaviour>()
            : Forms().SelectMany(f => f.GetComponentsInChildren<MonoBehaviour>()).Concat(EngineLoop.Roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>()));
        MonoBehaviour mb = candidates.FirstOrDefault(c => c.GetType().Name == typeName && c.isActiveAndEnabled)
            ?? throw new ArgumentException("no active " + typeName);
        MethodInfo m = mb.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length)
            ?? throw new ArgumentException("no method " + target + " with " + args.Length + " arguments");
        object[] values = m.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray();
        object result = m.Invoke(mb, values);
        return result != null ? result + "\n" : "";
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject)) return Find(arg);
        if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
        if (type == typeof(object)) return arg;
        return System.Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
