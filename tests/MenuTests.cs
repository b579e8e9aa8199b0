/*
 * Drives the menu through lines typed one per frame and checks what the example prints. From cuts
 * the output at the frame headed by a given input line, so an assertion sees only what came after
 * that input. Without arguments the login window comes up first, and most runs begin by typing
 * Cancel. Two tests run twice on one home folder to see what is kept.
 */
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests {
  [Fact]
  public void RobotsTabShowsTheRobotThenACategoryTabItsFirstLevel() {
    var output = Example.Run(Example.NewHome(), null, "", "Cancel", "ROBOTS", "VEX Clawbot", "MOVEMENT");
    Assert.Contains("VEX Clawbot\nLength: 45 cm\nWidth: 38 cm\nDrive Wheels: 5.1cm radius\n", output.From("VEX Clawbot"));
    Assert.Contains("\nLabyrinth Challenge\nFind the way through the maze.\n", output.From("MOVEMENT"));
    Assert.DoesNotContain("Exception", output);
  }

  [Fact]
  public void LockedLevelIsDisabledAndNamesTheBadgeToEarn() {
    var output = Example.Run(Example.NewHome(), null, "", "Cancel", "MOVEMENT", "?Sumo Bot", "Sumo Bot");
    Assert.Contains("[ ] Sumo Bot (disabled)", output);
    Assert.Contains("Earn the \"Maze Runner\" badge to access this level", output.From("?Sumo Bot"));
    Assert.DoesNotContain("\nSumo Bot\n", output);
  }

  [Fact]
  public void LevelOpensAtTheStartPointChosen() {
    var output = Example.Run(Example.NewHome(), null, "", "Cancel", "MOVEMENT", "Robo Slalom", "Left", "Right", "Specification Document", "startButtonStyle");
    Assert.Contains("Fixed starting point:\nStart\n", output.From("MOVEMENT"));
    Assert.Contains("Choose a starting point:\n[Left]\n", output.From("Robo Slalom"));
    Assert.True(File.Exists(Regex.Match(output, "OpenURL: file://(.*)").Groups[1].Value));
    Assert.EndsWith("Level MOVEMENT/Robo Slalom: scene robo_slalom, robot LEGO REMBot, start point Right\n", output);
  }

  [Fact]
  public void OptionsAreKeptAcrossRestarts() {
    var home = Example.NewHome();
    Example.Run(home, null, "", "Cancel", "optionsButtonStyle", "Enable Sound", "MEDIUM", "HIGH (SLOWER)", "Prompt User to Login");
    // The second run types no Cancel, yet it must show no login window, and the options must stand
    // as the first run left them.
    var output = Example.Run(home, null, "", "optionsButtonStyle");
    Assert.DoesNotContain("== Login ==", output);
    Assert.Contains("[ ] Enable Sound\n[ ] Prompt User\nto Login\n[CLEAR DATA]\nGraphics Quality:\n[HIGH (SLOWER)]\n", output);
  }

  [Fact]
  public void ClearDataNeedsTheAdminPasswordAndDeletesLocalUsers() {
    var home = Example.NewHome();
    // Example.Run removes XDG_CONFIG_HOME, so the preferences land under the given home's .config
    // folder.
    var prefs = Path.Combine(home, ".config/RobotMenu/PlayerPrefs.json");
    Assert.Contains("WELCOME, kim", Example.Run(home, null, "", "=kim", "Local"));
    Assert.Contains("kim", File.ReadAllText(prefs));
    // A wrong password comes first and is dismissed, then the right one follows. From("OK") starts
    // at the first OK, so it covers the failure.
    var output = Example.Run(home, null, "", "Cancel", "optionsButtonStyle", "CLEAR DATA", "=nope", "OK", "", "OK",
                             "CLEAR DATA", "=ADMIN_PASSWORD_PLACEHOLDER", "OK", "");
    Assert.Contains("Incorrect password", output.From("OK"));
    Assert.Contains("All users have been deleted", output.From("=ADMIN_PASSWORD_PLACEHOLDER"));
    Assert.DoesNotContain("kim", File.ReadAllText(prefs));
  }
}
