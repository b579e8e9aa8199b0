using UnityEngine;

/// <summary>
/// The login window: a CS2N user with a password, a local user of this computer, or cancel.
/// </summary>
public class LoginGUI : MonoBehaviour {
  private bool windowOpen;
  private string userName = string.Empty;
  private string password = string.Empty;
  private string message;

  // Kept in PlayerPrefs; on by default, so that the window opens as the menu starts.
  public bool enableLoginPrompt {
    get { return PlayerPrefs.GetInt("enableLoginPrompt", 1) == 1; }
    set { PlayerPrefs.SetInt("enableLoginPrompt", value ? 1 : 0); }
  }

  public bool isWindowOpen() { return windowOpen; }

  void Start() {
    windowOpen = enableLoginPrompt && Session.current is GuestSession;
  }

  /// <summary>Opens the window for an anonymous user; logs anyone else out to a guest.</summary>
  public void doLogin() {
    if (!Session.current.IsOnline() || Session.current is GuestSession) {
      message = null;
      windowOpen = true;
    } else {
      Session.current = new GuestSession();
    }
  }

  void OnGUI() {
    if (windowOpen)
      GUILayout.Window(0, new Rect(250, 180, 300, 200), loginWindow, "Login");
  }

  void loginWindow(int windowId) {
    GUILayout.Label("User name:");
    userName = GUILayout.TextField(userName);
    GUILayout.Label("Password:");
    password = GUILayout.PasswordField(password, '*');
    if (message != null)
      GUILayout.Label(message);
    GUILayout.BeginHorizontal();
    if (GUILayout.Button("Login")) {
      message = "Logging in...";
      CS2N.Login(userName, password, onLogin);
    }
    if (GUILayout.Button("Local")) {
      Session.current = new LocalSession(userName);
      windowOpen = false;
    }
    if (GUILayout.Button("Cancel"))
      windowOpen = false;
    GUILayout.EndHorizontal();
  }

  void onLogin(LoginResult result) {
    password = string.Empty;
    switch (result) {
      case LoginResult.SUCCESS: message = null; windowOpen = false; break;
      case LoginResult.ERROR_SEARCH: message = "No CS2N user has that name"; break;
      case LoginResult.ERROR_NO_ACCESS: message = "Incorrect password"; break;
      default: message = "Could not reach CS2N; check your internet connection"; break;
    }
  }
}
