// Stand-in for Unity's services that the scripts call: PlayerPrefs, Time, Application, scene
// loading, quality, vibration, random numbers, lighting, the Animator and the AudioSource.
// What a screen or speaker would show is kept and printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // In memory, read from PlayerPrefs.txt in the working folder when first used and written
    // back by Save().
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (File.Exists(FileName))
                    {
                        foreach (string line in File.ReadAllLines(FileName))
                        {
                            string[] part = line.Split('\t');
                            prefs[part[0]] = part[1] == "int" ? int.Parse(part[2], CultureInfo.InvariantCulture) : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
                        }
                    }
                }
                return prefs;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out object value) && value is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return Prefs.TryGetValue(key, out object value) && value is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            Prefs[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(FileName, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static void DeleteAll()
        {
            // Only the in-memory copy is cleared here; PlayerPrefs.txt keeps its keys until the
            // next Save, unlike Unity's DeleteAll, which removes the stored keys.
            prefs = new Dictionary<string, object>();
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public class AsyncOperation
    {
        public bool isDone;
        internal int SceneIndex;
        internal int DoneFrame;
    }

    /// <summary>
    /// internetReachability is a writable field here, set once from this machine's network
    /// interfaces, whereas Unity's is a read-only property.
    /// </summary>
    public static class Application
    {
        // Read from this machine's network interfaces: loopback alone is no network.
        public static NetworkReachability internetReachability = NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        public static int loadedLevel
        {
            get { return SceneManager.GetActiveScene().buildIndex; }
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            // The load is scheduled for 60 engine frames after the call, whatever the scene,
            // whereas Unity's load ends once the scene has actually loaded.
            Engine.PendingLoad = new AsyncOperation { SceneIndex = index, DoneFrame = Engine.Frame + 60 };
            return Engine.PendingLoad;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index)
        {
            level = index;
            Console.WriteLine("quality level " + index);
        }
    }

    public static class Handheld
    {
        public static int Vibrations;

        public static void Vibrate()
        {
            Vibrations++;
            Console.WriteLine("the phone vibrates");
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public struct AnimatorStateInfo
    {
        internal string State;

        public bool IsName(string name)
        {
            // Only the exact name given to Play matches here, whereas Unity also accepts the
            // layer-qualified path.
            return State == name;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        readonly Dictionary<int, string> states = new Dictionary<int, string>();

        public void SetInteger(string name, int value)
        {
            integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return integers.TryGetValue(name, out int value) ? value : 0;
        }

        public void Play(string stateName, int layer)
        {
            states[layer] = stateName;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { State = states.TryGetValue(layerIndex, out string state) ? state : null };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public AudioClip LastPlayed;

        /// <summary>
        /// Ignores loop and volumeScale and only records and prints the clip, whereas Unity plays
        /// the audio and repeats a looping clip.
        /// </summary>
        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            LastPlayed = clip;
            Console.WriteLine(name + " plays " + clip?.name);
        }
    }
}
