using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a player does on a new phone: nothing saved, the menu loaded and one frame run.
public abstract class Play {
    protected Play()
    {
        PlayerLoop.Reset();
        PlayerPrefs.DeleteAll();
        Do("load 0");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Do(command);
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static T Get<T>(string name)
    {
        return PlayerLoop.FindAny(name).GetComponent<T>();
    }

    protected static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    // A stunt scene as car selection opens it, run for the seconds of its 3-2-1.
    protected static void Stunt(int scene, int level, int car = 1, string seconds = "3")
    {
        PlayerPrefs.SetInt("CurrentScene", scene - 1);
        PlayerPrefs.SetInt("CurrentLevel", level);
        PlayerPrefs.SetInt("CurrentCar", car);
        Do("load " + scene, "wait " + seconds);
    }
}
