// The host's part: builds the menu scene that the editor would hold, then runs it a frame at a
// time, one more frame per input line, and prints each frame's screen. README.md lists the input.
using System;
using UnityEngine;

var menu = new GameObject("Menu");
menu.AddComponent<LoginGUI>();
var tableMenu = menu.AddComponent<TableMenu>();
menu.AddComponent<PDFGeneration>();
menu.AddComponent<RBC>();
var preview = new GameObject("RobotPreview");
preview.transform.parent = menu.transform;
tableMenu.robotPreview = preview.AddComponent<RobotPreview>();
tableMenu.norlavexLogo = new Texture2D(1, 1) { name = "norlavexLogo" };
tableMenu.bannerGradient = new Texture2D(1, 1) { name = "bannerGradient" };

string line = null;
for (int frame = 1; ; frame++) {
  Console.WriteLine("--- frame " + frame + (line == null ? "" : ": " + line) + " ---");
  foreach (var drawn in Engine.Frame(line))
    Console.WriteLine(drawn);
  // Level scenes are engine scenes and are not shipped: the program ends where one would open.
  if (Application.loadedLevelName != null) {
    Console.WriteLine("Level " + LevelInfo.current.name + ": scene " + Application.loadedLevelName + ", robot " + RobotInfo.current.name + ", start point " + LevelInfo.currentStartingPoint.desc);
    break;
  }
  if (Application.quitRequested || (line = Console.ReadLine()) == null)
    break;
}
PlayerPrefs.Save();
