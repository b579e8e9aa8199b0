/*
 * A session on a remote server. Login posts the name and password and reads the reply as a
 * LoginResult name. On SUCCESS it makes a new session current and asks for that user's passed
 * achievement slugs, and the session counts as online only once they arrive. The other requests
 * list the published versions and fetch a version's download address, and each calls back only
 * when its request succeeds.
 */
using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// A session on the CS2N network. Its server's address is the environment variable CS2N_URL, else
/// the network's own.
/// </summary>
public class CS2N : Session {
  public static bool showBadges = true;
  private static string server { get { return Environment.GetEnvironmentVariable("CS2N_URL") ?? "https://www.network.example"; } }
  private readonly string userName;
  // Online once the user's achievements have arrived.
  private bool online;

  public class Download {
    public Version version;
  }

  private CS2N(string userName) { this.userName = userName; }

  public override bool IsOnline() { return online; }
  public override string GetUserName() { return userName; }

  /// <summary>
  /// The name is escaped, so "a b" gives ".../users/a%20b".
  /// </summary>
  private string userUrl { get { return server + "/users/" + Uri.EscapeDataString(userName); } }

  public static void Login(string userName, string password, Action<LoginResult> callback) {
    var form = new WWWForm();
    form.AddField("user", userName);
    form.AddField("password", password);
    WebService.Post(server + "/login", form, www => {
      // A failed request gives ERROR_UNKNOWN; otherwise the reply body, such as "ERROR_SEARCH", is
      // taken as the result's name.
      var result = www.error == null ? Enum.Parse<LoginResult>(www.text) : LoginResult.ERROR_UNKNOWN;
      if (result == LoginResult.SUCCESS) {
        var session = new CS2N(userName);
        current = session;
        session.Refresh(null);
      }
      // This runs right after the achievements request is sent, so a new session still reports
      // IsOnline false here.
      callback(result);
    });
  }

  public void Refresh(Action callback) {
    WebService.Get(userUrl + "/achievements", www => {
      if (www.error != null) {
        Debug.LogWarning("Could not load achievements from CS2N: " + www.error);
        return;
      }
      // One slug per line, with blank lines dropped; GetAchievements marks each achievement as
      // passed from this list.
      passed = www.text.Split('\n', StringSplitOptions.RemoveEmptyEntries);
      online = true;
      callback?.Invoke();
    });
  }

  public void OpenOnlineProfile() { Application.OpenURL(userUrl); }

  /// <summary>The published versions, newest first.</summary>
  public void ListVersions(Action<Download[]> callback) {
    WebService.Get(server + "/versions", www => {
      if (www.error == null)
        callback(www.text.Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(v => new Download { version = new Version(v) })
          .OrderByDescending(d => d.version).ToArray());
    });
  }

  public void GetDownloadUrl(Download download, Action<string> callback) {
    WebService.Get(server + "/versions/" + download.version, www => {
      if (www.error == null)
        callback(www.text);
    });
  }
}
