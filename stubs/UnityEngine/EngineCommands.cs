// Stand-in for the player's input side (touches, keys, physics contacts, focus, the network): the example's commands, read by Engine.Run. Written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        // Reads commands until EOF or Application.Quit, then quits (OnApplicationQuit, PlayerPrefs saved).
        public static void Run(TextReader input)
        {
            SetCulture();
            string line;
            while (!HasQuit && (line = input.ReadLine()) != null)
            {
                if (line.Trim().Length == 0) continue;
                Print("> " + line.Trim());
                Command(line);
            }
            Quit();
        }

        public static void Command(string line)
        {
            SetCulture();
            string[] words = Words(line);
            if (words.Length == 0) return;
            try
            {
                switch (words[0])
                {
                    case "tap": Tap(words, line); return;
                    case "key": Key(words); return;
                    case "wait": Wait(words); return;
                    case "screen": Screen(); return;
                    case "trigger": Trigger(words); return;
                    case "collide": Collide(words); return;
                    case "focus": Focus(words); return;
                    case "network": Network(words); return;
                }
                CommandError("unknown command '" + words[0] + "' (tap, key, wait, screen, trigger, collide, focus, network)");
            }
            catch (CommandException e) { CommandError(e.Message); }
        }

        // The command's words, split at blanks; a "quoted name" stays one word (the game names a car "player vehicle").
        static string[] Words(string line)
        {
            List<string> words = new List<string>();
            string[] parts = line.Trim().Split('"');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i % 2 == 1) { words.Add(parts[i]); continue; }
                string[] split = parts[i].Split(new[] { ' ', '\t' });
                // an index right after a quoted name belongs to it ("bot vehicle"#2)
                if (i > 0 && split[0].StartsWith("#")) words[words.Count - 1] += split[0];
                else if (split[0].Length > 0) words.Add(split[0]);
                for (int j = 1; j < split.Length; j++) if (split[j].Length > 0) words.Add(split[j]);
            }
            return words.ToArray();
        }

        class CommandException : Exception { public CommandException(string message) : base(message) { } }

        static void CommandError(string message) { Print("error: " + message); }

        static void Need(string[] words, int count, string usage) { if (words.Length < count) throw new CommandException("usage: " + usage); }

        // tap Type[#k].Method [value]
        static void Tap(string[] words, string line)
        {
            Need(words, 2, "tap Type[#k].Method [value]");
            string target = words[1];
            int dot = target.LastIndexOf('.');
            if (dot <= 0) throw new CommandException("usage: tap Type[#k].Method [value]");
            string typeSpec = target.Substring(0, dot), methodName = target.Substring(dot + 1);
            int k;
            string typeName = SplitIndex(typeSpec, out k);
            Type type = FindType(typeName);
            if (type == null) throw new CommandException("no component type named '" + typeName + "'");
            Component comp = null;
            int seen = 0;
            foreach (Object o in FindLive(type))
                if (o is Component && ++seen == k) { comp = (Component)o; break; }
            if (comp == null) throw new CommandException("no active " + typeName + (k > 1 ? " #" + k : "") + " (found " + seen + ")");
            string value = null;
            if (words.Length > 2)
            {
                int at = line.IndexOf(words[1], StringComparison.Ordinal) + words[1].Length;
                value = line.Substring(at).Trim();
            }
            MethodInfo m = FindCallable(comp.GetType(), methodName, value != null ? 1 : 0);
            if (m == null) throw new CommandException(typeName + " has no method " + methodName + (value != null ? " with one parameter" : " without parameters"));
            object[] args = null;
            if (value != null) args = new[] { ParseValue(value, m.GetParameters()[0].ParameterType) };
            object result = null;
            try { result = m.Invoke(m.IsStatic ? null : comp, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            if (result is IEnumerator && comp is MonoBehaviour) StartCoroutine((MonoBehaviour)comp, (IEnumerator)result, methodName);
            Frame();
        }

        static MethodInfo FindCallable(Type type, string name, int argCount)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argCount) return m;
            return null;
        }

        static object ParseValue(string value, Type type)
        {
            try
            {
                if (type == typeof(string)) return value;
                if (type.IsEnum) return Enum.Parse(type, value, true);
                if (type == typeof(bool)) return value == "1" || value.ToLowerInvariant() == "true";
                return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { throw new CommandException("'" + value + "' is not a " + type.Name); }
            catch (ArgumentException) { throw new CommandException("'" + value + "' is not a " + type.Name); }
            catch (InvalidCastException) { throw new CommandException("can't pass '" + value + "' as a " + type.Name); }
        }

        // A component type by name (or full name) in the game or the stand-ins.
        static Type FindType(string name)
        {
            List<Assembly> assemblies = new List<Assembly>();
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
                if (asm.GetName().Name == "Game") assemblies.Insert(0, asm); else if (asm.GetName().Name == "Stubs") assemblies.Add(asm);
            foreach (Assembly asm in assemblies)
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        static string SplitIndex(string spec, out int k)
        {
            k = 1;
            int hash = spec.LastIndexOf('#');
            if (hash < 0) return spec;
            if (!int.TryParse(spec.Substring(hash + 1), out k) || k < 1) throw new CommandException("bad index in '" + spec + "'");
            return spec.Substring(0, hash);
        }

        // The k-th active object of that name, in hierarchy order ("car#2").
        static GameObject NthNamed(string spec)
        {
            int k;
            string name = SplitIndex(spec, out k);
            int seen = 0;
            foreach (GameObject go in LiveObjects())
                if (go.engName == name && ++seen == k) return go;
            throw new CommandException("no active object named '" + name + "'" + (k > 1 ? " #" + k + " (found " + seen + ")" : ""));
        }

        static void Key(string[] words)
        {
            Need(words, 2, "key KeyName");
            KeyCode key;
            if (!Enum.TryParse(words[1], true, out key)) throw new CommandException("unknown key '" + words[1] + "'");
            pendingKeys.Add(key);
            Frame();
        }

        // Runs frames for that much game time (unscaled time while the game is paused with timeScale 0).
        static void Wait(string[] words)
        {
            Need(words, 2, "wait seconds");
            float seconds;
            if (!float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) throw new CommandException("'" + words[1] + "' is not a number of seconds");
            double elapsed = 0;
            while (elapsed < seconds - 1e-4 && !HasQuit)
            {
                Frame();
                elapsed += Time.deltaTime > 0f ? Time.deltaTime : Time.unscaledDeltaTime;
            }
        }

        // A widget a player can't see: its own alpha or a panel's above it is 0.
        static bool Invisible(Component widget, Type panel)
        {
            for (Transform t = widget.transform; t != null; t = t.parent)
                foreach (Component c in t.gameObject.engComponents)
                    if ((c == widget || (panel != null && panel.IsInstanceOfType(c))) && Convert.ToSingle(c.GetType().GetProperty("alpha").GetValue(c)) <= 0f) return true;
            return false;
        }

        // Every non-empty UILabel text in an active hierarchy, with its object's path.
        static void Screen()
        {
            Type label = FindType("UILabel"), panel = FindType("UIPanel");
            if (label == null) throw new CommandException("no UILabel type");
            PropertyInfo textProp = label.GetProperty("text");
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.engComponents.ToArray())
                {
                    if (!label.IsInstanceOfType(c) || c.engDestroyed || !((Behaviour)c).enabled || Invisible(c, panel)) continue;
                    string text = (string)textProp.GetValue(c);
                    if (!string.IsNullOrEmpty(text)) Print(PathOf(go) + ": " + text.Replace("\r", "").Replace("\n", "\\n"));
                }
        }

        internal static string PathOf(GameObject go)
        {
            string path = go.engName;
            for (Transform t = go.engTransform.engParent; t != null; t = t.engParent) path = t.engGo.engName + "/" + path;
            return path;
        }

        // trigger car#k triggerName[#k]: the car entered that object's trigger collider.
        static void Trigger(string[] words)
        {
            Need(words, 3, "trigger object[#k] triggerObject[#k]");
            GameObject car = NthNamed(words[1]), trigger = NthNamed(words[2]);
            Collider col = trigger.GetComponent<Collider>();
            if (col == null) throw new CommandException("object '" + words[2] + "' has no Collider");
            // Only the car's scripts get OnTriggerEnter here, passed the trigger object's
            // collider; in Unity the trigger object's own scripts also receive OnTriggerEnter,
            // passed the car's collider.
            SendAll(car, "OnTriggerEnter", col);
            Frame();
        }

        // collide car#k other#k speed: a collision of that relative speed against the other object.
        static void Collide(string[] words)
        {
            Need(words, 4, "collide object[#k] other[#k] speed");
            GameObject car = NthNamed(words[1]), other = NthNamed(words[2]);
            float speed;
            if (!float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out speed)) throw new CommandException("'" + words[3] + "' is not a speed");
            Vector3 carPosition = car.transform.position, otherPosition = other.transform.position;
            // Unity's physics fills a collision from the actual contact; here it is built from the
            // two positions. The relative velocity is the given speed along the line from the
            // other object toward the car, and the one contact point is the midpoint of the two
            // positions. If the positions coincide, the direction falls back to Vector3.forward.
            Vector3 normal = (carPosition - otherPosition).sqrMagnitude > 1e-8f ? (carPosition - otherPosition).normalized : Vector3.forward;
            Collision collision = new Collision();
            collision.engOther = other;
            collision.collider = other.GetComponent<Collider>();
            collision.relativeVelocity = normal * speed;
            collision.contacts = new[] { new ContactPoint { point = (carPosition + otherPosition) * 0.5f } };
            // Only the car's scripts get OnCollisionEnter here; in Unity the other object's
            // scripts receive it as well.
            SendAll(car, "OnCollisionEnter", collision);
            Frame();
        }

        static bool OnOff(string[] words, string usage)
        {
            Need(words, 2, usage);
            bool value;
            if (!bool.TryParse(words[1], out value)) throw new CommandException("usage: " + usage);
            return value;
        }

        static void Focus(string[] words)
        {
            bool focus = OnOff(words, "focus true|false");
            foreach (GameObject go in LiveObjects()) SendAll(go, "OnApplicationFocus", focus);
            Frame();
        }

        // network false|true: the device's network goes down or comes back (the Photon stand-in's connection).
        static void Network(string[] words)
        {
            PhotonNetwork.SetNetwork(OnOff(words, "network true|false"));
            Frame();
        }

        // A physics or application message to every script on the object (disabled scripts too, as Unity does).
        static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.engComponents.ToArray())
                if (c is MonoBehaviour && !c.engDestroyed && go.activeInHierarchy) Send((MonoBehaviour)c, message, new[] { arg });
        }
    }
}
