/*
 * Declares shared enums for alliance colors and tape kinds, plus a contract for entities exposing
 * a name.
 */
using UnityEngine;

using System.Xml;
using System.Xml.Serialization;

/* Alliance Color */
public enum AllianceColor {None, Red, Blue};

public interface NamedEntity{
  [XmlAttribute]
  string name { get; }
}

public enum TapeType { USER, GOAL }
