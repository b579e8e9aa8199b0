using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Web requests through WWW, each answered on the main loop by a coroutine of this component, which
/// the first request creates.
/// </summary>
public class WebService : MonoBehaviour {
  private static WebService instance;

  /// <summary>
  /// Hands on the picture at cachePath under Resources at once, then the one at url once it has
  /// been downloaded.
  /// </summary>
  public static void LoadLiveTexture(string url, string cachePath, Action<Texture2D> callback) {
    callback(Resources.Load<Texture2D>(cachePath));
    Get(url, www => {
      if (www.error == null && www.texture != null)
        callback(www.texture);
    });
  }

  public static void Get(string url, Action<WWW> done) { Send(new WWW(url), done); }

  public static void Post(string url, WWWForm form, Action<WWW> done) { Send(new WWW(url, form), done); }

  private static void Send(WWW www, Action<WWW> done) {
    if (instance == null)
      instance = new GameObject("WebService").AddComponent<WebService>();
    instance.StartCoroutine(Receive(www, done));
  }

  private static IEnumerator Receive(WWW www, Action<WWW> done) {
    yield return www;
    done(www);
  }
}
