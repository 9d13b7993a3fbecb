// The example: does the host's part for GameScene and no more. It builds the scene Unity would
// load (a camera tagged MainCamera, a GameObject with ui.scene.GameScene), then runs frames while it
// reads commands from standard input, one a line:
//   frames N | until TEXT [N] | tap X Y | tap TEXT | drag X1 Y1 X2 Y2 | key NAME [N] | type TEXT | dump | quit
using System;
using System.Globalization;
using System.Linq;
using Stubs;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Scene();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                var rest = words.Length > 1 ? words[1] : "";
                if (words[0] == "quit")
                    return;
                Console.WriteLine(Run(words[0], rest));
            }
        }

        public static void Scene()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            new GameObject("GameScene").AddComponent<ui.scene.GameScene>();
        }

        /// <summary>
        /// Carries out one command and answers what it did.
        /// </summary>
        public static string Run(string command, string rest)
        {
            var args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (command)
            {
                case "frames":
                    Host.Frames(int.Parse(args[0]));
                    return "ok";
                case "until":
                    var counted = args.Length > 1 && int.TryParse(args[args.Length - 1], out _);
                    var limit = counted ? int.Parse(args[args.Length - 1]) : 3000;
                    var text = counted ? rest.Substring(0, rest.LastIndexOf(' ')) : rest;
                    for (var i = 0; i < limit; i++)
                    {
                        if (Find(text) != null)
                            return "ok after " + i + " frames";
                        Host.Frame();
                    }
                    return "not seen: " + text;
                case "tap":
                    if (args.Length == 2 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)
                        && float.TryParse(args[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var y))
                        return Tapped(Host.Tap(x, y));
                    var element = Find(rest);
                    return element == null ? "not seen: " + rest : Tapped(Host.Tap(element.CenterX, element.CenterY));
                case "drag":
                    var p = args.Select(a => float.Parse(a, CultureInfo.InvariantCulture)).ToArray();
                    return Tapped(Host.Drag(p[0], p[1], p[2], p[3]));
                case "key":
                    Host.HoldKey(args[0], args.Length > 1 ? int.Parse(args[1]) : 1);
                    return "ok";
                case "type":
                    Host.Type(rest);
                    return "ok";
                case "dump":
                    return Host.Dump();
                default:
                    return "unknown command: " + command;
            }
        }

        /// <summary>
        /// The topmost element showing the text or sprite key, a button's own first.
        /// </summary>
        private static Host.Element Find(string text)
        {
            var shown = Host.Elements().Where(e => e.Text == text).ToList();
            return shown.LastOrDefault(e => e.IsButton) ?? shown.LastOrDefault();
        }

        private static string Tapped(GameObject hit)
        {
            return hit == null ? "nothing there" : "tapped " + hit.name;
        }
    }
}
