// Stand-in for the Unity engine (UnityEngine): log, resources, saved preferences, application,
// screen, time and pointer input. Input and the screen size are fed by the start program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Loads from the Resources folder copied beside the program: a Sprite for an image file,
    /// a TextAsset for text.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> sLoaded = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object _asset;
            if (!sLoaded.TryGetValue(path, out _asset))
            {
                string _dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string[] _files = Directory.Exists(_dir) ? Directory.GetFiles(_dir, Path.GetFileName(path) + ".*") : new string[0];
                if (_files.Length == 0) return null;
                string _ext = Path.GetExtension(_files[0]).ToLowerInvariant();
                _asset = _ext == ".png" || _ext == ".jpg" ? (Object)new Sprite(Path.GetFileName(path)) : new TextAsset(File.ReadAllText(_files[0]));
                _asset.name = Path.GetFileName(path);
                sLoaded[path] = _asset;
            }
            return systemTypeInstance.IsInstanceOfType(_asset) ? _asset : null;
        }
    }

    /// <summary>Kept in a file under Application.persistentDataPath: read at start, written on Save.</summary>
    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>(); }
        static Store sStore;
        static string sPath;

        static Store Data
        {
            get
            {
                string _path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (sPath != _path)
                {
                    sPath = _path;
                    sStore = File.Exists(_path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(_path)) : new Store();
                }
                return sStore;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Data.Ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data.Ints[key] = value; }
        public static string GetString(string key, string defaultValue = "") { string v; return Data.Strings.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data.Strings[key] = value; }
        /// <summary>Read again from the file on next use, as at a start.</summary>
        internal static void Reload() { sPath = null; }
        public static void Save()
        {
            Store _data = Data;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(sPath, JsonSerializer.Serialize(_data));
        }
    }

    public static class Application
    {
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        /// <summary>Set by the start program and tests (the stand-in's own setter).</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-prefs");
        public static string version { get; set; } = "1.0";
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        /// <summary>Saves PlayerPrefs and ends the run (Engine.QuitRequested).</summary>
        public static void Quit() { PlayerPrefs.Save(); Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Mouse button 0 only, fed by the start program with SetPointer before each frame.</summary>
    public static class Input
    {
        static bool sPressed, sWasPressed, sDown, sUp;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>The stand-in's own: where the pointer is and whether button 0 is held.</summary>
        public static void SetPointer(Vector3 position, bool pressed) { mousePosition = position; sPressed = pressed; }
        internal static void BeginFrame() { sDown = sPressed && !sWasPressed; sUp = !sPressed && sWasPressed; sWasPressed = sPressed; }

        public static bool GetMouseButton(int button) { return button == 0 && sPressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && sDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && sUp; }
    }
}
