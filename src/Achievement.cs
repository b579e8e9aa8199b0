/*
 * Achievements read from the product XML, with helpers that map slugs to the current session's
 * Achievement objects and find an entity by exact name, giving null where nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

public class Achievement : NamedEntity {
  [XmlAttribute] public string name { get; set; }
  [XmlAttribute] public string slug, description;
  public ImageRef icon;
  // For the current session.
  [XmlIgnore] public bool passed;
}

public static class EntityLists {
  /// <summary>The session's achievement for each slug; null for an unknown slug.</summary>
  public static IEnumerable<Achievement> DeRef(this IEnumerable<string> slugs) {
    var achievements = Session.current.GetAchievements();
    // ToList looks each slug up at once, in input order, against the session that is current at
    // the call.
    return slugs.Select(slug => achievements.FirstOrDefault(a => a.slug == slug)).ToList();
  }

  public static T Lookup<T>(this IEnumerable<T> list, string name) where T : NamedEntity {
    return list.FirstOrDefault(entity => entity.name == name);
  }
}
