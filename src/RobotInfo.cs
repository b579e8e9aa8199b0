using UnityEngine;
using System.IO;
using System.Xml.Serialization;

[XmlType("robot")]
public class RobotInfo : NamedEntity {
  [XmlAttribute] public string name { get; set; }
  // In metres.
  [XmlAttribute] public float length, width;
  public ImageRef preview;
  [XmlElement("wheel")] public Wheel[] wheels;

  public static RobotInfo[] List = (RobotInfo[])new XmlSerializer(typeof(RobotInfo[]), new XmlRootAttribute("robots"))
    .Deserialize(new StringReader(Resources.Load<TextAsset>("robots").text));
  public static RobotInfo current = List[0];
}

public class Wheel {
  [XmlAttribute] public string name;
  [XmlAttribute] public float radius;
}

/// <summary>
/// A robot's size and wheels. Robot models are engine art and are not shipped, so the figures come
/// from the robot's entry.
/// </summary>
public class RobotStats {
  public RobotInfo info;
  public Bounds bounds;
  public Wheel[] wheels;

  public RobotStats(RobotInfo info) {
    this.info = info;
    bounds = new Bounds(Vector3.zero, new Vector3(info.width, 0, info.length));
    wheels = info.wheels;
  }
}
