using UnityEngine;
using System;
using System.Linq;

public abstract class Session {
  public static Session current = new GuestSession();
  // Slugs of the achievements that this user has passed.
  protected string[] passed = new string[0];

  public abstract bool IsOnline();
  public abstract string GetUserName();

  /// <summary>The product's achievements, each marked passed or not for this user.</summary>
  public Achievement[] GetAchievements() {
    foreach (var achievement in ProductInfo.current.achievements)
      achievement.passed = passed.Contains(achievement.slug);
    return ProductInfo.current.achievements;
  }
}

public class GuestSession : Session {
  public override bool IsOnline() { return true; }
  public override string GetUserName() { return "Guest"; }
}

/// <summary>
/// A user kept on this computer: the names in PlayerPrefs under "LocalUsers", and each user's passed
/// slugs under "LocalUser.name". The user is created the first time the name is opened.
/// </summary>
public class LocalSession : Session {
  private const string USERS_KEY = "LocalUsers";
  private readonly string userName;

  public LocalSession(string userName) {
    this.userName = userName;
    if (!Users().Contains(userName))
      PlayerPrefs.SetString(USERS_KEY, string.Join("\n", Users().Append(userName)));
    passed = PlayerPrefs.GetString("LocalUser." + userName).Split(' ', StringSplitOptions.RemoveEmptyEntries);
  }

  public override bool IsOnline() { return true; }
  public override string GetUserName() { return userName; }

  private static string[] Users() { return PlayerPrefs.GetString(USERS_KEY).Split('\n', StringSplitOptions.RemoveEmptyEntries); }

  public static void ClearUsers() {
    foreach (var user in Users())
      PlayerPrefs.DeleteKey("LocalUser." + user);
    PlayerPrefs.DeleteKey(USERS_KEY);
  }
}
