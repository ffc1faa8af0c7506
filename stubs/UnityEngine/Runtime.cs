// Stand-in for the Unity engine's static services (not to be had here): time, the application,
// PlayerPrefs in memory, input set by the host, the log, layers, prefabs by name, fog and shader
// globals.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static int frameCount;
    }

    public static class Application
    {
        public static int targetFrameRate = 60;
        public static bool QuitRequested;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void Quit()
        {
            Debug.Log("Application quit");
            QuitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> mInts = new Dictionary<string, int>();
        public static int GetInt(string key) => mInts.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => mInts[key] = value;
        public static void DeleteAll() => mInts.Clear();
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static Dictionary<KeyCode, int> mReleased = new Dictionary<KeyCode, int>();
        public static Vector3 acceleration;

        /// <summary>The host releases a key during this frame's input.</summary>
        public static void Release(KeyCode key) => mReleased[key] = Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => mReleased.TryGetValue(key, out int frame) && frame == Time.frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        static readonly string[] mNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public static int NameToLayer(string layerName) => Array.IndexOf(mNames, layerName);
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();

        /// <summary>The host's prefab: an asset outside the scene whose recipe builds each copy.</summary>
        public static GameObject Add(string name, Func<GameObject> recipe)
        {
            GameObject prefab = new GameObject(name) { recipe = recipe };
            Engine.objects.Remove(prefab);
            return mPrefabs[name] = prefab;
        }

        /// <summary>
        /// A path with no added prefab throws KeyNotFoundException in this stub, unlike Unity,
        /// where Resources.Load returns null.
        /// </summary>
        public static Object Load(string path) => mPrefabs[path];
    }

    public static class RenderSettings
    {
        public static Color fogColor;
        public static float fogStartDistance, fogEndDistance;
    }

    public static class Shader
    {
        static Dictionary<string, float> mFloats = new Dictionary<string, float>();
        public static void SetGlobalFloat(string name, float value) => mFloats[name] = value;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
