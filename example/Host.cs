using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's commands: what a player's presses, typing, touches and waiting do to the loaded scene.
/// </summary>
public static class Host
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Registers the scenes, loads "Menu" and plays its first frame.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        PlayerLoop.LoadScene("Menu");
        PlayerLoop.Step(1 / 60f);
    }

    /// <summary>
    /// Runs one command line; returns the line it prints (a value or an error), or null.
    /// </summary>
    public static string Run(string line)
    {
        string[] w = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return null;
        try
        {
            switch (w[0])
            {
                case "click": return Click(w[1], w.Length > 2 ? w[2] : null);
                case "type": ((InputField)Resolve(w[1])).text = w.Length > 2 ? w[2] : ""; return null;
                case "touch": Input.SetTouches(new Vector2(Num(w[1]), Num(w[2]))); return null;
                case "release": Input.SetTouches(); return null;
                case "wait": PlayerLoop.Run(Num(w[1])); return null;
                case "show": return Print(Resolve(w[1]));
                case "quit": PlayerLoop.Quit(); return null;
            }
            return "error: unknown command " + w[0];
        }
        catch (Exception e)
        {
            return "error: " + e.Message;
        }
    }

    static float Num(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The component of that type in the loaded scene ("Object/Type": on that object): an active one, else the first one.
    /// </summary>
    static Component Find(string typeName)
    {
        string[] n = typeName.Split('/');
        Type t = SceneFill.TypeOf(n[n.Length - 1]);
        if (t == null || !typeof(Component).IsAssignableFrom(t)) throw new Exception("no type " + typeName);
        Component[] all = PlayerLoop.FindAll<Component>().Where(x => t.IsInstanceOfType(x) && (n.Length == 1 || x.name == n[0])).ToArray();
        Component c = all.FirstOrDefault(x => x.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
        if (c == null) throw new Exception("no " + typeName + " in the scene");
        return c;
    }

    /// <summary>
    /// A press: the public method on the component (the active one if any), its argument parsed, then one frame.
    /// </summary>
    static string Click(string target, string arg)
    {
        string[] p = target.Split('.');
        if (p.Length != 2) throw new Exception("click needs Type.Method");
        // The store's success callbacks (PurchaseSuccess*, PurchaseSuccsseCallBack) are no buttons: only a paid answer grants.
        if (p[1].StartsWith("PurchaseSucc")) throw new Exception(target + " is the store's answer, not a button");
        Component c = Find(p[0]);
        MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == p[1] && x.GetParameters().Length == (arg == null ? 0 : 1));
        if (m == null) throw new Exception("no method " + target + (arg == null ? "()" : "(arg)"));
        object[] args = null;
        if (arg != null)
        {
            Type pt = m.GetParameters()[0].ParameterType;
            args = new[] { pt.IsEnum ? Enum.Parse(pt, arg, true) : Convert.ChangeType(arg, pt, CultureInfo.InvariantCulture) };
        }
        string result = null;
        try
        {
            m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
        catch (Exception e)
        {
            result = "error: " + e.GetType().Name + " in " + target + ": " + e.Message;
        }
        PlayerLoop.Step(1 / 60f);
        return result;
    }

    /// <summary>
    /// The value reached from the scene's component (or a static field, e.g. GUI.Labels) through fields, properties and list indices.
    /// </summary>
    static object Resolve(string path)
    {
        string[] p = path.Split('.');
        Type st = SceneFill.TypeOf(p[0]);
        bool stat = st != null && !typeof(Component).IsAssignableFrom(st) && p.Length > 1 && st.GetField(p[1]) != null;
        object v = stat ? st.GetField(p[1]).GetValue(null) : Find(p[0]);
        for (int i = stat ? 2 : 1; i < p.Length; i++)
        {
            if (Gone(v))
                throw new Exception(string.Join(".", p, 0, i) + " is null");
            v = Member(v, p[i]);
        }
        return v;
    }

    /// <summary>Null, or a destroyed engine object.</summary>
    static bool Gone(object v)
    {
        return v is UnityEngine.Object o ? o == null : v == null;
    }

    static object Member(object o, string name)
    {
        int index;
        if (o is IList && int.TryParse(name, out index)) return ((IList)o)[index];
        for (Type t = o.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Members);
            if (f != null) return f.GetValue(o);
            PropertyInfo p = t.GetProperty(name, Members);
            if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(o);
        }
        throw new Exception("no member " + name + " on " + o.GetType().Name);
    }

    static string Print(object v)
    {
        if (Gone(v)) return "null";
        if (v is Text) return ((Text)v).text;
        if (v is InputField) return ((InputField)v).text;
        if (v is GameObject) return ((GameObject)v).activeInHierarchy.ToString();
        if (v is Component) return v.GetType().Name + " on " + ((Component)v).name;
        if (v is IList) return "[" + string.Join(", ", ((IList)v).Cast<object>().Select(Print)) + "]";
        return Convert.ToString(v, CultureInfo.InvariantCulture);
    }
}
