using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TalveRa.GUI;
using TalveRa.Manager;
using TalveRa.Player;

/// <summary>
/// Starts the game as Unity would: it builds each scene from Scenes/&lt;name&gt;.json (what the scene holds),
/// runs frames, and plays a player's input on the objects on screen.
/// </summary>
public static class GameHost
{
    static readonly Dictionary<int, string> sceneNames = new Dictionary<int, string>
    {
        { 0, "BootScene" }, { 1, "BufferData" }, { 2, "Ingame_001" }, { 3, "IntroVideo" }, { 4, "Ingame_Tutorial" },
        { 6, "Ingame_002" }, { 7, "Ingame_003" }, { 8, "Ingame_004" },
    };

    /// <summary>The file a scene is built from: the four mission scenes share one.</summary>
    static string SceneFile(int index) => index == 2 || index >= 6 ? "Ingame" : sceneNames[index];

    /// <summary>Starts the game from the boot scene (build index 0), with a fixed random seed.</summary>
    public static void Start(int seed = 1)
    {
        EngineHost.Reset();
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(GameManager).TypeHandle); // loads the game's scripts
        UnityEngine.Random.InitState(seed);
        foreach (var kv in sceneNames) EngineHost.SceneNames[kv.Key] = kv.Value;
        EngineHost.SceneBuilder = index =>
            PrefabLoader.BuildScene(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Scenes", SceneFile(index) + ".json")));
        EngineHost.LoadScene(0);
    }

    /// <summary>Advances the given seconds of game time.</summary>
    public static void Wait(float seconds) => EngineHost.Run(seconds);

    /// <summary>The active object with this name, or whose path ends with it; the top-most when several match,
    /// or the N-th of them (in hierarchy order, from 1) when the name ends with "#N".</summary>
    public static GameObject Find(string nameOrPath)
    {
        int hash = nameOrPath.LastIndexOf('#'), n = 0;
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out n)) nameOrPath = nameOrPath.Substring(0, hash);
        var found = EngineHost.AllObjects().Where(g => g.activeInHierarchy && (g.name == nameOrPath || PathOf(g).EndsWith("/" + nameOrPath))).ToList();
        return n > 0 ? found.ElementAtOrDefault(n - 1) : found.LastOrDefault();
    }

    public static string PathOf(GameObject g)
    {
        var parts = new List<string>();
        for (var t = g.transform; t != null; t = t.parent) parts.Insert(0, t.name);
        return string.Join("/", parts);
    }

    static PointerEventData Pointer(Vector2 at, GameObject press)
    {
        UnityEngine.Input.mousePosition = at;
        return new PointerEventData { position = at, pointerPress = press };
    }

    static void Send<T>(GameObject g, Action<T> call) where T : class
    {
        foreach (var h in g.GetComponents<T>()) EngineHost.Safe(() => call(h));
    }

    /// <summary>A tap on the object: its Button's onClick, or its pointer and click handlers. False when nothing is there.</summary>
    public static bool Click(string name)
    {
        var g = Find(name);
        if (g == null) return false;
        var at = (Vector2)g.transform.position;
        EventSystem.current.SetSelectedGameObject(g);
        var e = Pointer(at, g);
        Send<IPointerDownHandler>(g, h => h.OnPointerDown(e));
        Send<IPointerUpHandler>(g, h => h.OnPointerUp(e));
        Send<IPointerClickHandler>(g, h => h.OnPointerClick(e));
        EngineHost.Step();
        return true;
    }

    /// <summary>Pointer down, then up, at a screen point on the object.</summary>
    public static bool Press(string name, float x, float y)
    {
        var g = Find(name);
        if (g == null) return false;
        var e = Pointer(new Vector2(x, y), g);
        Send<IPointerDownHandler>(g, h => h.OnPointerDown(e));
        EngineHost.Step();
        Send<IPointerUpHandler>(g, h => h.OnPointerUp(e));
        EngineHost.Step();
        return true;
    }

    /// <summary>Begin drag at (x1,y1), drag to (x2,y2) over a few frames, end drag there.</summary>
    public static bool Drag(string name, float x1, float y1, float x2, float y2)
    {
        var g = Find(name);
        if (g == null) return false;
        var e = Pointer(new Vector2(x1, y1), g);
        Send<IBeginDragHandler>(g, h => h.OnBeginDrag(e));
        EngineHost.Step();
        for (int i = 1; i <= 5; i++)
        {
            e = Pointer(new Vector2(x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5), g);
            Send<IDragHandler>(g, h => h.OnDrag(e));
            EngineHost.Step();
        }
        Send<IEndDragHandler>(g, h => h.OnEndDrag(e));
        EngineHost.Step();
        return true;
    }

    public static void Key(KeyCode key)
    {
        UnityEngine.Input.PressKey(key);
        EngineHost.Step();
    }

    /// <summary>Sets a Slider's value, an InputField's text or a Toggle.</summary>
    public static bool Set(string name, string value)
    {
        var g = Find(name);
        if (g == null) return false;
        var slider = g.GetComponent<Slider>();
        if (slider != null) slider.value = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
        var input = g.GetComponent<InputField>();
        if (input != null) input.text = value;
        var toggle = g.GetComponent<Toggle>();
        if (toggle != null) toggle.isOn = value == "true" || value == "1";
        EngineHost.Step();
        return slider != null || input != null || toggle != null;
    }

    /// <summary>What is on screen: the view and dialog, the texts, the buttons, and in a mission the enemies, the player and the wave.</summary>
    public static string Screen()
    {
        var sb = new StringBuilder();
        var view = ViewManager.instance != null && ViewManager.instance.currentView != null ? ViewManager.instance.currentView.viewIndex.ToString() : "none";
        var dialog = DialogManager.instance != null && DialogManager.instance.isActiveAndEnabled && DialogManager.CurrentDialog() != null ? DialogManager.CurrentDialog().dialogID.ToString() : "none";
        sb.AppendLine($"== time {Time.time:F1}s  scene {SceneManager.GetActiveScene().name}  view {view}  dialog {dialog}");
        foreach (var g in EngineHost.AllObjects().Where(g => g.activeInHierarchy))
        {
            var text = g.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) sb.AppendLine($"text   {PathOf(g)}: {text.text.Replace("\n", " ")}");
            var button = g.GetComponent<Button>();
            if (button != null && button.enabled) sb.AppendLine($"button {PathOf(g)}{(button.interactable ? "" : " (off)")}");
        }
        string scene = SceneManager.GetActiveScene().name;
        if ((scene == "BufferData" || scene.StartsWith("Ingame")) && StartGameManager.instance != null)
            sb.AppendLine($"energy {StartGameManager.instance.left.Energy:0.##}/5 (the left panel's needles)");
        if (DataMissionManager.instance != null && PlayerControl.instance != null)
        {
            foreach (var e in DataMissionManager.instance.lsEnemy.Where(e => e != null && e.config != null))
            {
                var tap = Camera.main.WorldToScreenPoint(e.targetBullet != null ? e.targetBullet.position : e.transform.position);
                sb.AppendLine($"enemy  {e.config.name} at ({e.transform.position.x:F1}, {e.transform.position.y:F1}) hp {e.currentHP:0.#}/{e.maxHP:0.#} (tap {tap.x:F0} {tap.y:F0})");
            }
            foreach (var o in EngineHost.FindAll<ShootingObstacle>().Where(o => o.gameObject.activeInHierarchy))
                sb.AppendLine($"target {o.name} at ({o.transform.position.x:F1}, {o.transform.position.y:F1}) (the tutorial's)");
            string wave = ControlMissionManager.instance != null ? $"wave {ControlMissionManager.instance.indexWave + 1}" : "";
            sb.AppendLine($"player hp {PlayerControl.instance.health:0.#}/{PlayerControl.instance.maxHealth:0.#} {wave}");
        }
        return sb.ToString();
    }

    /// <summary>Closes the game as the player does (OnApplicationQuit).</summary>
    public static void Quit() => EngineHost.Quit();
}
