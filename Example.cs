// Does the Unity host's part: builds the scene, then plays a frame per input line.
using System;
using System.Text;
using UnityEngine;

public static class Example
{
    public static void Main(string[] args)
    {
        // The grid side comes from the first argument, or 10 without one; a non-number makes
        // int.Parse throw.
        GameManager manager = Build(args.Length > 0 ? int.Parse(args[0]) : 10);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Frame(manager, line));
        }
    }

    public static GameManager Build(int resolution)
    {
        GameObject prefab = new GameObject();
        prefab.AddComponent<SpriteRenderer>();
        GameManager manager = new GameObject().AddComponent<GameManager>();
        manager.Resolution = resolution;
        manager.CellPrefab = prefab.AddComponent<Cell>();
        manager.CellParent = new GameObject().transform;
        // Awake then Start go to every component of the manager's object. The loop below expects
        // Start to have put resolution × resolution cells under CellParent, because GetChild
        // throws if fewer exist.
        manager.SendMessage("Awake");
        manager.SendMessage("Start");
        for (int i = 0; i < resolution * resolution; i++)
        {
            manager.CellParent.GetChild(i).SendMessage("Start");
        }
        return manager;
    }

    public static string Frame(GameManager manager, string line)
    {
        int resolution = manager.Resolution;
        string[] words = line.Split(' ');
        // Keys last one frame because the set is cleared before each line. Only a line that is
        // exactly a KeyCode name sets one, and the match is case-sensitive. Any other line that is
        // not a click just runs Update with no key down.
        Input.keysDown.Clear();
        if (Enum.IsDefined(typeof(KeyCode), line))
        {
            Input.keysDown.Add(Enum.Parse<KeyCode>(line));
        }
        else if (words[0] == "click")
        {
            // The child index is x * resolution + y, so "click 1 2" on a 5-wide grid reaches child
            // 7.
            manager.CellParent.GetChild(int.Parse(words[1]) * resolution + int.Parse(words[2])).SendMessage("OnMouseDown");
        }
        manager.SendMessage("Update");

        StringBuilder text = new StringBuilder();
        for (int y = 0; y < resolution; y++)
        {
            for (int x = 0; x < resolution; x++)
            {
                // Text rows are y and columns are x, so child 7 of a 5-wide grid (x 1, y 2) prints
                // in row 2, column 1.
                text.Append(manager.CellParent.GetChild(x * resolution + y).GetComponent<SpriteRenderer>().color == Color.black ? '#' : '.');
            }
            text.AppendLine();
        }
        return text.AppendLine($"Playing: {manager.Playing}, frameSpeed: {manager.frameSpeed}").ToString();
    }
}
