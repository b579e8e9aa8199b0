/*
 * An XML model of a product file with its levels and achievements, plus a static current product,
 * level and start point that are chained together. Setting a product makes its first level
 * current, and setting a level makes its first start point current. ReadFromResource deserializes
 * the product from a text asset under Resources.
 */
using UnityEngine;
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

[XmlRoot("product")]
public class ProductInfo {
  [XmlAttribute] public string name, copyright, documentbase;
  [XmlIgnore] public Version version;
  /// <summary>
  /// The attribute text is converted to and from Version in both directions, so "1.10" compares
  /// above "1.9".
  /// </summary>
  [XmlAttribute("version")] public string versionText { get { return version.ToString(); } set { version = new Version(value); } }
  public ImageRef banner;
  [XmlElement("level")] public LevelInfo[] levels;
  [XmlElement("achievement")] public Achievement[] achievements;

  private static ProductInfo currentProduct;
  public static ProductInfo current {
    get { return currentProduct; }
    set {
      currentProduct = value;
      // Enumerable.First throws when the product has no level.
      LevelInfo.current = value.levels.First();
    }
  }

  public static ProductInfo ReadFromResource(string path) {
    return (ProductInfo)new XmlSerializer(typeof(ProductInfo)).Deserialize(new StringReader(Resources.Load<TextAsset>(path).text));
  }
}

/// <summary>
/// A level, named "CATEGORY/Level name". Its achievements and requirements are achievement slugs.
/// </summary>
public class LevelInfo : NamedEntity {
  [XmlAttribute] public string name { get; set; }
  [XmlAttribute] public string description;
  public SceneRef scene;
  public ImageRef preview;
  public Schematic schematic;
  // The documents, achievements and requirements are empty where absent.
  [XmlElement("document")] public DocumentRef[] documents { get { return documentRefs ?? new DocumentRef[0]; } set { documentRefs = value; } }
  /// <summary>
  /// XmlSerializer reads a string array attribute as a space-separated list of slugs; when nothing
  /// was read, the getters return a new array on each call.
  /// </summary>
  [XmlAttribute] public string[] achievements { get { return achievementSlugs ?? new string[0]; } set { achievementSlugs = value; } }
  [XmlAttribute] public string[] requirements { get { return requirementSlugs ?? new string[0]; } set { requirementSlugs = value; } }
  private string[] achievementSlugs, requirementSlugs;
  private DocumentRef[] documentRefs;
  [XmlElement("startpoint")] public StartingPoint[] startpoints;

  public static StartingPoint currentStartingPoint;
  private static LevelInfo currentLevel;
  public static LevelInfo current {
    get { return currentLevel; }
    set {
      currentLevel = value;
      // Setting null clears the level but leaves the last start point in place.
      if (value != null)
        currentStartingPoint = value.startpoints[0];
    }
  }
}

public class Schematic {
  public ImageRef image;
}

public class DocumentRef {
  [XmlAttribute] public string href;
}

public class StartingPoint {
  [XmlAttribute] public string desc;
}

/// <summary>A picture under Resources.</summary>
public class ImageRef {
  [XmlText] public string path;
  public Texture2D GetImage() { return Resources.Load<Texture2D>(path); }
}

public class SceneRef {
  [XmlText] public string name;
  public void Load() { Application.LoadLevel(name); }
}
