using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public static class GUI2 {
  // The control id of the combo box whose list is open, or 0.
  private static int openComboBox;

  /// <summary>
  /// A button that opens a list below it; returns the index chosen from the list, else selected.
  /// </summary>
  public static int ComboBox(Rect rect, int selected, GUIContent buttonContent, GUIContent[] listContent, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle) {
    int id = GUIUtility.GetControlID(FocusType.Passive);
    if (GUI.Button(rect, buttonContent, buttonStyle))
      openComboBox = openComboBox == id ? 0 : id;
    if (openComboBox != id)
      return selected;
    for (int i = 0; i < listContent.Length; i++) {
      if (GUI.Button(rect, listContent[i], listStyle)) {
        openComboBox = 0;
        return i;
      }
    }
    return selected;
  }

  /// <summary>A ComboBox over a list; returns whether the user chose another item.</summary>
  public static bool ListComboBox<T>(Rect rect, ref T selected, IList<T> list, GUIStyle buttonStyle, GUIStyle boxStyle, GUIStyle listStyle, Func<T, GUIContent> content) {
    int index = list.IndexOf(selected);
    int chosen = ComboBox(rect, index, content(selected), list.Select(content).ToArray(), buttonStyle, boxStyle, listStyle);
    if (chosen == index)
      return false;
    selected = list[chosen];
    return true;
  }
}

public static class GUILayout2 {
  /// <summary>A row of tabs; returns whether the user chose another one.</summary>
  public static bool ListToolbar(ref string selected, IEnumerable<string> items, GUIStyle style) {
    bool changed = false;
    foreach (var item in items) {
      if (GUILayout.Toggle(item == selected, item, style) && item != selected) {
        selected = item;
        changed = true;
      }
    }
    return changed;
  }

  /// <summary>A grid of xCount columns; returns whether the user chose another item.</summary>
  public static bool ListSelectionGrid<T>(ref T selected, IList<T> list, int xCount, GUIStyle style, Func<T, GUIContent> content) {
    bool changed = false;
    for (int i = 0; i < list.Count; i++) {
      if (i % xCount == 0)
        GUILayout.BeginHorizontal();
      bool isSelected = Equals(list[i], selected);
      if (GUILayout.Toggle(isSelected, content(list[i]), style) && !isSelected) {
        selected = list[i];
        changed = true;
      }
      if (i % xCount == xCount - 1 || i == list.Count - 1)
        GUILayout.EndHorizontal();
    }
    return changed;
  }
}
