// Stand-in for the rest of the Unity engine that the scripts call: values, time, input, saved settings,
// the application, camera, colliders, sound and textures. A plain stand-in; nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    // Keeps the angles it was made from; no quaternion maths.
    public struct Quaternion {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x % 360, y % 360, z % 360) };
        }
    }

    public enum Space { World, Self }

    public enum KeyCode { I, Mouse0 }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get { return deltaTime; } }
        /// <summary>
        /// Fixed at one 0.02 s frame here, whatever the real time; Unity gives the real time
        /// elapsed.
        /// </summary>
        public static float unscaledDeltaTime { get { return PlayerLoop.frame; } }
    }

    public static class Mathf {
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Input {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    // Kept in PlayerPrefs.txt, key=value a line, in the working folder, so they last between runs.
    public static class PlayerPrefs {
        const string path = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Values.Clear();
            File.Delete(path);
        }
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            PlayerLoop.LoadLevel(index);
        }

        public static void OpenURL(string url)
        {
            // Only prints the address; Unity opens it.
            Console.WriteLine("opens " + url);
        }

        public static void Quit()
        {
            PlayerLoop.Quit();
        }
    }

    public static class Screen {
        public static int sleepTimeout;
    }

    public static class SleepTimeout {
        public const int NeverSleep = -1;
    }

    public class HideInInspectorAttribute : Attribute { }

    public class WaitForSeconds {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Camera : Behaviour {
        public static Camera main
        {
            // Gives the camera of the first active object that has one; Unity's Camera.main is the
            // first enabled camera tagged MainCamera.
            get { return GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class Collider : Component { }

    public class Collision {
        public readonly GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false by itself when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Texture : Object {
        public Texture(string name)
        {
            this.name = name;
        }
    }
}
