using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// The player's part: typed clicks, one a line. `Type.Method args` or `Type#N.Method args` calls a public method
    /// on any component of the first (or N-th) active object that has a component of that type, then runs a frame;
    /// `wait S` runs S seconds of frames; `look` prints each active Text.
    /// </summary>
    public static class Clicks
    {
        public const float FrameTime = 1f / 60f;

        private class BadClick : Exception
        {
            public BadClick(string message) : base(message)
            {
            }
        }

        private static readonly Type[] types = typeof(Bot).Assembly.GetTypes().Concat(typeof(Object).Assembly.GetTypes())
            .Where(t => typeof(Component).IsAssignableFrom(t)).ToArray();

        public static void Frame() => Engine.Frame(FrameTime);

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static void Run(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length == 0) return;
                if (words[0] == "look")
                {
                    foreach (Text t in Object.FindObjectsOfType(typeof(Text))) Console.WriteLine(t.name + ": " + t.text.Replace("\n", " "));
                }
                else if (words[0] == "wait")
                {
                    Wait((float)Arg(words.ElementAtOrDefault(1) ?? "", typeof(float)));
                }
                else
                {
                    Click(words[0], words.Skip(1).ToArray());
                    Frame();
                }
            }
            catch (BadClick e)
            {
                Console.WriteLine(line + ": " + e.Message);
            }
        }

        private static void Click(string target, string[] args)
        {
            int dot = target.LastIndexOf('.'), hash = target.IndexOf('#');
            if (dot < 0) throw new BadClick("say Type.Method");
            string typeName = target.Substring(0, hash >= 0 ? hash : dot), method = target.Substring(dot + 1);
            int n = hash >= 0 ? (int)Arg(target.Substring(hash + 1, dot - hash - 1), typeof(int)) : 1;
            var type = types.FirstOrDefault(t => t.Name == typeName) ?? throw new BadClick("no type " + typeName);
            var found = Object.FindObjectsOfType(type);
            if (n < 1 || n > found.Length) throw new BadClick("no active " + typeName + (hash >= 0 ? " #" + n : ""));
            var go = ((Component)found[n - 1]).gameObject;
            var overloads = go.GetComponents<Component>().SelectMany(c => c.GetType().GetMethods().Where(m => m.Name == method).Select(m => (c, m)))
                .OrderBy(o => o.m.GetParameters().Count(p => p.ParameterType == typeof(string)));
            BadClick badArgument = null;
            foreach (var (c, m) in overloads)
            {
                var ps = m.GetParameters();
                if (args.Length > ps.Length || args.Length < ps.Count(p => !p.IsOptional)) continue;
                object[] values;
                try
                {
                    values = ps.Select((p, i) => i < args.Length ? Arg(args[i], p.ParameterType) : p.DefaultValue).ToArray();
                }
                catch (BadClick e)
                {
                    badArgument = e;
                    continue;
                }
                try
                {
                    m.Invoke(c, values);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return;
            }
            throw badArgument ?? new BadClick("no method " + method + " with " + args.Length + " arguments on " + go.name);
        }

        /// <summary>An int, a float, a string, a Vector3 as x,y,z, or an active object by its name.</summary>
        private static object Arg(string text, Type type)
        {
            var culture = CultureInfo.InvariantCulture;
            var xyz = text.Split(',');
            if (type == typeof(string)) return text;
            if (type == typeof(int) && int.TryParse(text, NumberStyles.Integer, culture, out var i)) return i;
            if (type == typeof(float) && float.TryParse(text, NumberStyles.Float, culture, out var f)) return f;
            if (type == typeof(Vector3) && xyz.Length == 3 && xyz.All(v => float.TryParse(v, NumberStyles.Float, culture, out _)))
                return new Vector3(float.Parse(xyz[0], culture), float.Parse(xyz[1], culture), float.Parse(xyz[2], culture));
            if (typeof(Object).IsAssignableFrom(type))
            {
                var named = Object.FindObjectsOfType(typeof(Transform)).FirstOrDefault(t => t.name == text) as Transform;
                Object value = type == typeof(GameObject) ? named?.gameObject : named?.gameObject.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
                if (value != null) return value;
            }
            throw new BadClick("bad argument '" + text + "' for a " + type.Name);
        }
    }
}
