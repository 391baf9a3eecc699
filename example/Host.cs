// Does Unity's part for the game: loads scene 0, then reads commands from standard input, one a line,
// and runs one frame after each. At the end of its input the application quits.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Host {
    static Host()
    {
        // Runs before Main, so PlayerLoop.LoadLevel can already call Scenes.Build on the first
        // load.
        PlayerLoop.buildScene = Scenes.Build;
    }

    static void Main()
    {
        // Builds scene 0 and runs one frame before any input is read, so even empty input starts
        // the menu's scripts.
        Do("load 0");
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
        Application.Quit();
    }

    public static void Do(string line)
    {
        // Text from '#' on is dropped and repeated spaces give no empty words: "send Car Go 3 # x"
        // gives send, Car, Go, 3. A blank or comment-only line returns without running a frame.
        string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        bool aimed = words[0] == "send" || words[0] == "hit";
        // Find skips hidden objects, so send and hit reach only a shown target; otherwise the
        // reply below is printed and no frame runs.
        GameObject target = aimed ? GameObject.Find(words[1]) : null;
        if (aimed && target == null)
        {
            Console.WriteLine("no " + words[1] + " is shown");
            return;
        }
        switch (words[0])
        {
            case "load":
                Application.LoadLevel(int.Parse(words[1]));
                break;
            case "send":
                // A fourth word that parses as an int is passed as that int, and any other word as
                // the shown object of that name (null if none); with only three words the method
                // gets null.
                target.SendMessage(words[2], words.Length < 4 ? null : int.TryParse(words[3], out int number) ? number : GameObject.Find(words[3]));
                break;
            case "hit":
                GameObject other = GameObject.Find(words[2]);
                // Both messages go out, so a script listening for either the trigger or the
                // collision sees the hit.
                target.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
                target.SendMessage("OnCollisionEnter", new Collision(other));
                break;
            case "key":
                PlayerLoop.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                PlayerLoop.Run(float.Parse(words[1]));
                break;
            case "show":
                Console.WriteLine(Show(words[1]));
                break;
            default:
                Console.WriteLine("commands: load N, send OBJ METHOD [ARG], hit OBJ OTHER, key CODE, wait SECONDS, show OBJ");
                return;
        }
        // Each command that reaches here, show included, adds one 0.02 s frame: wait 1 runs
        // Math.Round(1 / 0.02) = 50 frames, then this one, 51 in all.
        PlayerLoop.Frame();
    }

    // What a player sees of an object.
    public static string Show(string name)
    {
        // FindAny also finds hidden objects, so they are still described, as hidden.
        GameObject gameObject = PlayerLoop.FindAny(name);
        if (gameObject == null)
            return name + ": not in this scene";
        List<string> parts = new List<string> { name + ": " + (gameObject.activeInHierarchy ? "shown" : "hidden") };
        // The tests are not exclusive, so one component can add several parts, in component order.
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            if (component is Text text)
                parts.Add("text \"" + text.text + "\"");
            if (component is RawImage image)
                parts.Add("texture " + (image.texture == null ? "none" : image.texture.name));
            if (component is Graphic graphic)
                parts.Add("alpha " + graphic.alpha);
            if (component is Tween tween)
                parts.Add(tween.GetType().Name + " at " + Math.Round(tween.position, 2));
            if (component is AudioSource sound)
                parts.Add(sound.isPlaying ? "sound playing" : "sound stopped");
            if (component is VehicleControl car)
                parts.Add("speed " + Math.Round(car.speed) + " km/h");
        }
        return string.Join(", ", parts);
    }
}
