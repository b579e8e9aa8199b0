/*
 * Runs the example against the test server process, which xUnit starts once for this class through
 * IClassFixture and shares among its tests. The Server constructor returns only after /versions
 * answers. The tests cover login and its failures, a badge that unlocks a level until logout, and
 * the badges tab, whose PDF is read back with iTextSharp.
 */
using System.Text;
using System.Text.RegularExpressions;
using iTextSharp.text.pdf;
using Xunit;

public class SessionTests : IClassFixture<Server> {
  private readonly string server;

  public SessionTests(Server server) { this.server = server.url; }

  [Fact]
  public void LoginWelcomesTheUserAndOffersTheNewerVersion() {
    var output = Example.Run(Example.NewHome(), server, "", "=ada", "=gears", "Login", "", "", "", "", "DOWNLOAD NOW");
    Assert.Contains("WELCOME, ada", output);
    Assert.Contains("NEW VERSION: 2.6 AVAILABLE!\n[DOWNLOAD NOW]", output);
    Assert.Contains("OpenURL: https://www.network.example/downloads/robot-menu-2.6", output.From("DOWNLOAD NOW"));
  }

  [Fact]
  public void FailedLoginsSayWhy() {
    var output = Example.Run(Example.NewHome(), server, "", "=nobody", "=gears", "Login", "", "=ada", "=wrong", "Login", "");
    Assert.Contains("No CS2N user has that name", output);
    Assert.Contains("Incorrect password", output.From("=wrong"));
    Assert.DoesNotContain("WELCOME, ", output);
  }

  [Fact]
  public void LoginWithoutTheServerSaysItCantBeReached() {
    // With a null server, Example.Run points at a port that was free a moment earlier, so the
    // login gets no answer.
    var output = Example.Run(Example.NewHome(), null, "", "=ada", "=gears", "Login", "");
    Assert.Contains("Could not reach CS2N", output);
  }

  [Fact]
  public void BadgeOpensItsLevelUntilLogout() {
    var output = Example.Run(Example.NewHome(), server, "", "=ada", "=gears", "Login", "", "", "MOVEMENT", "logoutButtonStyle", "");
    // The logged-in user's badges include Maze Runner, which the menu tests show Sumo Bot
    // requires. The level is therefore enabled here and disabled again after logout.
    Assert.Contains("[ ] Sumo Bot\n", output.From("MOVEMENT"));
    Assert.Contains("[ ] Sumo Bot (disabled)\n", output.From("logoutButtonStyle"));
  }

  [Fact]
  public void BadgesTabListsTheUsersBadgesAndWritesThemToAPdf() {
    var output = Example.Run(Example.NewHome(), server, "", "=ada", "=gears", "Login", "badgesButtonStyle", "?Maze Runner",
                             "Refresh", "", "profileLinkStyle", "Create PDF");
    Assert.Contains("Loading from CS2N...", output.From("badgesButtonStyle"));
    Assert.Contains("\nBADGES\nada\n", output.From("?Maze Runner"));
    Assert.Contains("First Steps\nMaze Runner\n", output.From("Refresh"));
    Assert.Contains("Found the way out of the labyrinth.\n--- frame", output.From("?Maze Runner"));
    Assert.Contains("OpenURL: " + server + "/users/ada", output);
    var pdf = Regex.Match(output, "OpenURL: file://(.*)").Groups[1].Value;
    // Latin-1 maps each byte of page 1's content stream to one char, so text drawn on the page
    // shows up as plain substrings.
    var page = Encoding.Latin1.GetString(new PdfReader(pdf).GetPageContent(1));
    Assert.Contains("Achievements of ada", page);
    Assert.Contains("Maze Runner: Found the way out of the labyrinth.", page);
    // Only the badges the user holds may appear on the page.
    Assert.DoesNotContain("Sumo Champion", page);
  }
}
