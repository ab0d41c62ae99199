// Starts the game at build index 0 and plays it from commands on standard input, one a line
// (see README.md). What the scripts log is written as it happens.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

Engine.buildScene = Scenes.Build;
var quit = false;
Application.quitting += () => quit = true;
SceneManager.LoadScene(0);
string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    switch (w.Length > 0 ? w[0] : "")
    {
        case "": break;
        case "run": Engine.Run(int.Parse(w[1])); break;
        case "axis": Engine.SetAxis(w[1], float.Parse(w[2], CultureInfo.InvariantCulture)); break;
        case "press": Engine.Press(w[1]); break;
        case "touch" when GameObject.Find(w[1]) is { } a && GameObject.Find(w[2]) is { } b: Engine.Touch(a, b); break;
        case "part" when GameObject.Find(w[1]) is { } a && GameObject.Find(w[2]) is { } b: Engine.Part(a, b); break;
        case "click" when Scenes.Click(w[1], w.Length > 2 ? new object[] { bool.Parse(w[2]) } : null): break;
        case "show": Console.Write(Scenes.Show()); break;
        default: Console.WriteLine("not understood (no such command, object or button): " + line); break;
    }
}
