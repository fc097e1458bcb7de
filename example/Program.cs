// The start: does Unity's part for the scripts. It loads scene 0, runs its first frame, then takes
// one command a line from standard input (send, enter, leave, wait, show) until the input ends.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Everything below runs in this host's own frame loop, one frame of Engine.frameTime at a time.
Scenes.Load(0);
// One frame first, so every script's OnEnable and Start have run before any command is read.
Engine.Run(Engine.frameTime);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    // The object is looked up from the second word for every command, even for wait, where a
    // number matches no object and gives null.
    GameObject target = w.Length > 1 ? Scenes.Find(w[1]) : null;
    switch (w[0])
    {
        // Run rounds the seconds to whole frames: wait 1 runs 50 frames of 0.02 s, and wait 0.005
        // runs none.
        case "wait" when w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
            Engine.Run(seconds);
            break;
        case "send" when w.Length >= 3 && target != null:
            // The optional fourth word goes through Number, so send Player CustomDamage 5 passes
            // the int 5.
            target.SendMessage(w[2], w.Length > 3 ? Number(w[3]) : null);
            break;
        case "enter" or "leave" when w.Length == 3 && target != null:
            Collider other = Scenes.Find(w[2])?.GetComponent<Collider>();
            if (other == null) Console.WriteLine("no collider on " + w[2]);
            else target.SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", other);
            break;
        case "show" when w.Length == 2 && target != null:
            Console.WriteLine("name=" + target.name + " active=" + target.activeSelf + " tag=" + target.tag + " position=" + target.transform.position);
            foreach (Component c in target.GetComponents<Component>())
                Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(" ", Members(c)));
            break;
        // This case is reached only when no object matched; a found object with the wrong word
        // count falls through to default.
        case "send" or "enter" or "leave" or "show" when w.Length > 1 && target == null:
            Console.WriteLine("no object " + w[1]);
            break;
        default:
            Console.WriteLine("unknown command: " + line + " (send OBJECT METHOD [VALUE], enter|leave OBJECT OTHER, wait SECONDS, show OBJECT)");
            break;
    }
}

// Tries int before float, so 3 stays an int, 2.5 becomes a float and any other word stays a
// string.
static object Number(string s) =>
    int.TryParse(s, out int i) ? i : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : s;

// Public fields come first, then public properties declared below Component. Component's own
// gameObject, transform, name and tag are left out, as are indexers.
static string[] Members(Component c) =>
    c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Value(f.GetValue(c)))
    .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.DeclaringType.IsSubclassOf(typeof(Component)) && p.GetIndexParameters().Length == 0)
        .Select(p => p.Name + "=" + Value(p.GetValue(c)))).ToArray();

// The string case must come before IEnumerable: a string is also an enumerable of chars and would
// otherwise print as a bracketed list.
static string Value(object v) => v switch
{
    null => "null",
    UnityEngine.Object o => o.name,
    string s => s,
    IEnumerable e => "[" + string.Join(", ", e.Cast<object>().Select(Value)) + "]",
    IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
    _ => v.ToString(),
};
