/*
 * Starts the built example with command-line arguments naming the product, robot, level and start
 * point, then checks the launch line it prints, the warning for a bad start point or level, or the
 * menu it falls back to. Each run gets a fresh home folder, and a null server makes Example.Run
 * point at a port that was free a moment earlier, so nothing answers.
 */
using Xunit;

public class LaunchTests {
  [Fact]
  public void OpensTheLevelAtTheStartPointGiven() {
    var output = Example.Run(Example.NewHome(), null, "vex clawbot robodunk_vex sp2");
    Assert.Contains("Level REMOTE CONTROL/Robo-Dunk: scene robodunk_vex, robot VEX Clawbot, start point Right", output);
  }

  [Fact]
  public void StartPointPastTheLevelsWarnsAndOpensTheLevelAtItsFirst() {
    var output = Example.Run(Example.NewHome(), null, "nxt rembot labyrinth sp9");
    Assert.Contains("Warning: Invalid start point for this level", output);
    Assert.Contains("Level MOVEMENT/Labyrinth Challenge: scene labyrinth, robot LEGO REMBot, start point Start", output);
  }

  [Fact]
  public void LevelOfTheOtherProductOpensTheMenuInstead() {
    var output = Example.Run(Example.NewHome(), null, "vex soccer");
    Assert.Contains("Warning: Could not find level called REMOTE CONTROL/Soccer Challenge", output);
    Assert.DoesNotContain("LoadLevel", output);
    Assert.Contains("Curriculum Companion for VEX", output);
  }

  [Fact]
  public void WithoutArgumentsTheHomeTabOpensUnderTheLoginWindow() {
    var output = Example.Run(Example.NewHome(), null, "");
    Assert.Contains("== Login ==", output);
    // Before anyone logs in, the greeting stands alone on its line with no name after it.
    Assert.Contains("\nWELCOME\n", output);
    // The live picture can't be downloaded here, so the shipped one stands.
    Assert.Contains("[preview_cs2nhome] (disabled)", output);
    Assert.DoesNotContain("Exception", output);
  }
}
