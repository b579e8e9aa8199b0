using UnityEngine;

/// <summary>Settings kept in PlayerPrefs; Init applies the saved ones.</summary>
public static class Options {
  public static void Init() {
    enableSound = PlayerPrefs.GetInt("enableSound", 1) == 1;
    graphicsQualityLevel = PlayerPrefs.GetInt("graphicsQualityLevel", 1);
  }

  public static bool enableSound {
    get { return AudioListener.volume > 0; }
    set {
      AudioListener.volume = value ? 1 : 0;
      PlayerPrefs.SetInt("enableSound", value ? 1 : 0);
    }
  }

  // An index into QualitySettings.names; 1 is MEDIUM.
  public static int graphicsQualityLevel {
    get { return QualitySettings.GetQualityLevel(); }
    set {
      QualitySettings.SetQualityLevel(value);
      PlayerPrefs.SetInt("graphicsQualityLevel", value);
    }
  }
}
