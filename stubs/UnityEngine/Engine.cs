// Stand-in for the game engine, not the engine itself: the application, resources, settings and web
// requests that the project calls, and a frame driver in place of the engine's player loop.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine {
  public static class Engine {
    private static int typed;

    // Runs one frame: Start where not yet run, Update, the coroutines, then OnGUI, and gives back
    // what was drawn. The input clicks the control that it names, "=text" types into the next
    // text field (the first after any other input), and "?name" hovers the control named.
    public static List<string> Frame(string input) {
      // Replies on their way arrive before the frame, as they would while a user reads the screen.
      Task.WaitAll(WWW.pending.ToArray(), TimeSpan.FromSeconds(15));
      WWW.pending.Clear();
      input = input ?? string.Empty;
      typed = input.StartsWith("=") ? typed + 1 : 0;
      GUI.input = input;
      GUI.typeInto = typed - 1;
      GUI.fields = GUIUtility.controlIds = 0;
      GUI.tooltip = string.Empty;
      GUI.screen = new List<string>();
      var behaviours = GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components)
        .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
      foreach (var behaviour in behaviours.Where(b => !b.started)) {
        behaviour.started = true;
        Run(() => behaviour.Send("Start"));
      }
      foreach (var behaviour in behaviours)
        Run(() => behaviour.Send("Update"));
      foreach (var behaviour in behaviours)
        foreach (var routine in behaviour.coroutines.ToList())
          if (!Run(() => Waiting(routine.Current) || routine.MoveNext()))
            behaviour.coroutines.Remove(routine);
      foreach (var behaviour in behaviours) {
        GUI.enabled = true;
        Run(() => behaviour.Send("OnGUI"));
      }
      return GUI.screen;
    }

    private static bool Waiting(object current) {
      return current is WaitForSeconds wait ? Time.time < wait.until : current is WWW www && !www.isDone;
    }

    // An exception is logged and the frame goes on, as in the engine.
    private static bool Run(Func<object> call) {
      try {
        return call() is bool result && result;
      } catch (Exception e) {
        Console.WriteLine("Exception: " + e);
        return false;
      }
    }
  }

  public static class Application {
    public static string loadedLevelName;
    public static bool quitRequested;
    private static string persistentPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "RobotMenu");

    public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }

    public static string persistentDataPath {
      get { return Directory.CreateDirectory(persistentPath).FullName; }
      set { persistentPath = value; }
    }

    public static void LoadLevel(string name) {
      Console.WriteLine("LoadLevel: " + name);
      // This only prints and records the name, which Program.cs checks in order to stop; Unity
      // would load the scene.
      loadedLevelName = name;
    }

    /// <summary>
    /// This prints the address, where Unity would open it with the system's browser or handler.
    /// </summary>
    public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }

    public static void Quit() {
      Console.WriteLine("Quit");
      // This only sets a flag that Program.cs checks; Unity closes the player.
      quitRequested = true;
    }
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
    public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
    public static void LogError(object message) { Console.WriteLine("Error: " + message); }
  }

  public static class Time {
    private static readonly Stopwatch clock = Stopwatch.StartNew();
    /// <summary>
    /// This is real time read at each call, so it moves within a frame; Unity's Time.time holds the
    /// time at the frame's start and follows timeScale.
    /// </summary>
    public static float time { get { return (float)clock.Elapsed.TotalSeconds; } }
  }

  public class WaitForSeconds {
    internal readonly float until;
    public WaitForSeconds(float seconds) { until = Time.time + seconds; }
  }

  public static class AudioListener {
    public static float volume = 1;
  }

  public static class QualitySettings {
    private static int level = 1;
    /// <summary>
    /// These are three fixed names, where Unity lists the project's own quality levels.
    /// </summary>
    public static string[] names { get { return new[] { "LOW (FASTER)", "MEDIUM", "HIGH (SLOWER)" }; } }
    public static int GetQualityLevel() { return level; }
    public static void SetQualityLevel(int index) { level = index; }
  }

  public class Texture : Object {
    public int width, height;
  }

  public class Texture2D : Texture {
    public Texture2D(int width, int height) { this.width = width; this.height = height; }

    // The size is read from the PNG header; anything that is not a PNG gives null.
    internal static Texture2D Png(string name, byte[] data) {
      if (data.Length < 24 || Encoding.ASCII.GetString(data, 1, 3) != "PNG")
        return null;
      return new Texture2D(BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20))) { name = name };
    }
  }

  public class TextAsset : Object {
    public string text;
  }

  // Assets are the files under Resources/ beside the program: .xml text and .png pictures.
  public static class Resources {
    public static T Load<T>(string path) where T : Object {
      var text = typeof(T) == typeof(TextAsset);
      // Only .xml files are found for text and only .png files for pictures, where Unity's
      // Resources.Load accepts any supported extension.
      var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (text ? ".xml" : ".png"));
      if (!File.Exists(file))
        return null;
      var name = Path.GetFileName(path);
      return (T)(text ? new TextAsset { name = name, text = File.ReadAllText(file) } : (Object)Texture2D.Png(name, File.ReadAllBytes(file)));
    }
  }

  // Kept in a file under persistentDataPath, written by Save().
  public static class PlayerPrefs {
    private static string loadedFrom;
    private static Dictionary<string, string> values;

    private static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

    private static Dictionary<string, string> Values {
      get {
        if (loadedFrom != file) {
          loadedFrom = file;
          values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
        }
        return values;
      }
    }

    public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var value) ? value : defaultValue; }
    public static void SetString(string key, string value) { Values[key] = value; }
    public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }
    public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
    public static void DeleteKey(string key) { Values.Remove(key); }
    /// <summary>
    /// Changes reach the file only through Save; Unity also writes PlayerPrefs when the application
    /// quits.
    /// </summary>
    public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Values)); }
  }

  public class WWWForm {
    internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
    public void AddField(string fieldName, string value) { fields[fieldName] = value; }
  }

  public class WWW {
    private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    internal static readonly List<Task> pending = new List<Task>();
    private readonly string url;
    private readonly Task request;
    private byte[] data = new byte[0];

    public string error { get; private set; }
    public bool isDone { get { return request.IsCompleted; } }
    public string text { get { return Encoding.UTF8.GetString(data); } }
    public Texture2D texture { get { return Texture2D.Png(Path.GetFileNameWithoutExtension(url), data); } }

    public WWW(string url, WWWForm form = null) {
      this.url = url;
      request = Fetch(form);
      pending.Add(request);
    }

    private async Task Fetch(WWWForm form) {
      try {
        var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        data = await response.Content.ReadAsByteArrayAsync();
        if (!response.IsSuccessStatusCode)
          error = (int)response.StatusCode + " " + response.ReasonPhrase;
      } catch (Exception e) {
        error = e.Message;
      }
    }
  }
}
