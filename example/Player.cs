using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts the game by loading its first scene, runs frames at a fixed step and carries out the
/// typed commands: click, press/move/release, wait, screen, stagemaker.
/// </summary>
public static class Player
{
    public static void Start(string prefsFolder, int seed, float frameStep)
    {
        Application.persistentDataPath = prefsFolder;
        Screen.SetResolution(1080, 1920, false);
        Engine.FrameStep = frameStep;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.LoadFirstScene(Scenes.First);
        // The first scene enters Main and then Audio_Sub a frame at a time.
        for (int i = 0; i < 5; i++) Engine.Step();
    }

    /// <summary>Carries out one command line; false when the run has ended (Application.Quit).</summary>
    public static bool Execute(string line)
    {
        string[] _w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (_w.Length == 0) return !Engine.QuitRequested;
        string _arg = line.Trim().Substring(_w[0].Length).Trim();
        switch (_w[0])
        {
            case "click": Click(_arg); break;
            case "press":
            case "move": Input.SetPointer(new Vector3(Number(_w[1]), Number(_w[2]), 0), true); Engine.Step(); break;
            case "release": Input.SetPointer(Input.mousePosition, false); Engine.Step(); break;
            case "wait": Engine.Run(Number(_w[1])); break;
            case "screen": Console.Write(Screen_()); break;
            case "stagemaker": StageMaker(_arg); break;
            default: Console.WriteLine("unknown command: " + _w[0]); break;
        }
        return !Engine.QuitRequested;
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    /// <summary>A button or graphic is shown when it is active and no canvas above it is disabled.</summary>
    static bool Shown(Component c)
    {
        for (Transform t = c.transform; t != null; t = t.parent)
        {
            Canvas _canvas = t.GetComponent<Canvas>();
            if (_canvas != null && !_canvas.enabled) return false;
        }
        return true;
    }

    /// <summary>As the player's event system, the press is read in a frame after the scene's Starts
    /// and goes to the topmost such button (the one made last).</summary>
    static void Click(string name)
    {
        Engine.Step();
        Button _hit = null;
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            Text _label = b.GetComponentInChildren<Text>();
            if (Shown(b) && (b.name == name || (_label != null && _label.text == name))) _hit = b;
        }
        if (_hit == null) { Console.WriteLine("no button " + name + " here"); return; }
        _hit.onClick.Invoke();
        Engine.Step();
    }

    /// <summary>Every shown Text and sprite Image, then a map of the camera's view, one character a cell.</summary>
    public static string Screen_()
    {
        StringBuilder _out = new StringBuilder();
        foreach (Graphic g in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            if (!g.enabled || !Shown(g)) continue;
            if (g is Text t && t.text != "") _out.AppendLine(t.name + ": " + t.text.Replace("\n", " "));
            if (g is Image i && i.sprite != null) _out.AppendLine(i.name + ": " + i.sprite.name);
        }
        Camera _camera = Camera.main;
        if (_camera == null) return _out.ToString();

        const int R = 11;
        Dictionary<(int, int), Renderer> _cells = new Dictionary<(int, int), Renderer>();
        foreach (Renderer r in UnityEngine.Object.FindObjectsOfType<Renderer>())
        {
            if (r is LineRenderer || !r.enabled) continue;
            Vector3 _p = r.transform.position;
            (int, int) _key = (Mathf.RoundToInt(_p.x), Mathf.RoundToInt(_p.y));
            if (!_cells.TryGetValue(_key, out Renderer _old) || _old.transform.position.z > _p.z) _cells[_key] = r;
        }
        List<Color> _legend = new List<Color>();
        const string Marks = "#ABCDEFGHIJKLMNOPQRSTUVWXYZ";
        for (int y = R; y >= -R; y--)
        {
            for (int x = -R; x <= R; x++)
            {
                Vector3 _w = _camera.transform.position + _camera.transform.rotation * new Vector3(x, y, 0);
                Renderer _r;
                if (!_cells.TryGetValue((Mathf.RoundToInt(_w.x), Mathf.RoundToInt(_w.y)), out _r)) { _out.Append(' '); continue; }
                Color _c = _r.material.color;
                if (_c == Scenes.GridColor) { _out.Append('.'); continue; }
                if (!_legend.Contains(_c)) _legend.Add(_c);
                _out.Append(Marks[_legend.IndexOf(_c) % Marks.Length]);
            }
            _out.AppendLine();
        }
        for (int i = 0; i < _legend.Count; i++)
        {
            Color _c = _legend[i];
            _out.AppendLine(string.Format("{0} #{1:X2}{2:X2}{3:X2}", Marks[i % Marks.Length], (int)(_c.r * 255), (int)(_c.g * 255), (int)(_c.b * 255)));
        }
        return _out.ToString();
    }

    /// <summary>Lays out a level in the StageMaker scene, an LvSetting per block, and prints it.</summary>
    static void StageMaker(string name)
    {
        if (!SceneManager.GetSceneByName("StageMaker").isLoaded)
        {
            SceneManager.LoadScene("StageMaker", LoadSceneMode.Additive);
            Engine.Step();
        }
        LvInfo _lv = LvInfoManager.LoadFromIniFile(name);
        if (_lv == null) { Console.WriteLine("no level " + name); return; }
        StageMakerManager _maker = UnityEngine.Object.FindObjectsOfType<StageMakerManager>()[0];
        foreach (LvS s in _lv.GetLvSetting)
        {
            LvSetting _setting = UnityEngine.Object.Instantiate(_maker.lvSettingAsset);
            _setting.Set(s);
            _maker.ApplyLvSetting(_setting);
            Transform _t = _setting.transform;
            LvS _init = _setting.GetInit;
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at {1} scale {2} rotation {3} shield {4} -> {5} {6} {7}/{8}",
                _setting.name, _t.position, _t.localScale, _t.eulerAngles.z,
                _setting.attachted_sr == null ? "none" : _setting.attachted_sr.name,
                _init.GetBlockColor, _init.GetBlockType, _init.GetPosX, _init.GetPosY));
        }
    }
}
