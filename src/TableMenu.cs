/*
 * Draws a fixed 800x600 menu with Unity's immediate-mode OnGUI. The top bar holds home, login,
 * options and badges toggles, then a toolbar with the robots tab and one tab per level category.
 * Below it, a 200-pixel sidebar and a content pane both change with the selected tab. Update
 * watches the current platform: it loads matching product data and resets the tab and scroll
 * positions when the platform changes, and once asks a CS2N session for published downloads to
 * decide whether to show an update banner. Tooltips are collected while drawing and painted last
 * so they sit on top.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class TableMenu : MonoBehaviour {
  public int horzPad = 7;
  public const string HOME_TAB = "HOME";
  public const string OPTIONS_TAB = "OPTIONS";
  public const string BADGES_TAB = "BADGES";
  public const string ROBOTS_TAB = "ROBOTS";
  /// <summary>
  /// Static, so the chosen tab is shared by every instance and kept across scene loads in the same
  /// run; it holds either one of the fixed tab constants or a level category string.
  /// </summary>
  private static string selected_tab = HOME_TAB;
  /// <summary>
  /// Level names are slash-separated: the text before the first slash is the category and becomes a
  /// tab, and the text after the last slash is the display name. For example "Mazes/Easy Maze"
  /// gives category "Mazes" and name "Easy Maze"; a name with no slash gives the whole name for
  /// both.
  /// </summary>
  private static string GetLevelCategory(LevelInfo level) { return level.name.Split('/')[0]; }
  private static string GetLevelName(LevelInfo level)     { return level.name.Split('/').Last(); }
  internal const string ADMIN_PASSWORD = "ADMIN_PASSWORD_PLACEHOLDER";
  /// <summary>
  /// Last platform Update acted on. It starts at the enum's default value and, being static,
  /// outlives this component, so a returning menu reloads product data only if the platform
  /// differs.
  /// </summary>
  private static TPlatformType currentPlatform;
  public GUISkin skin;
  public GUIStyle blackDividerStyle;
  public GUIStyle whiteDividerStyle;
  public GUIStyle backgroundStyle;
  public int vertPad;
  public GUIStyle bannerStyle;
  public GUIStyle tabStyle;
  public GUIStyle sidebarHeaderStyle;
  public GUIStyle sidebarBodyStyle;
  public GUIStyle sidebarButtonStyle;
  public float minSidebarButtonHeight;
  public GUIStyle sidebarButtonDisabledStyle;
  public GUIStyle bottomContentStyle;
  public GUIStyle blackTextStyle;
  public GUIStyle whiteTextStyle;
  public GUIStyle blackTitleTextStyle;
  public GUIStyle whiteTitleTextStyle;
  public GUIStyle marginTextStyle;
  public GUIStyle homeScreenTitleStyle;
  public GUIStyle optionsTextStyle;
  public GUIStyle optionsTextStyleBold;
  public GUIStyle homeButtonStyle;
  public GUIStyle loginButtonStyle;
  public GUIStyle logoutButtonStyle;
  public GUIStyle optionsButtonStyle;
  public GUIStyle badgesButtonStyle;
  public GUIStyle starStyle;
  public GUIStyle startButtonStyle;
  public GUIStyle pdfButtonStyle;
  public GUIStyle reportButtonStyle;
  public GUIStyle refreshCS2NButton;
  public GUIStyle profileLinkStyle;
  public GUIStyle achievementListStyle;
  public GUIStyle achievementListHeadingStyle;
  public GUIStyle dropDownButtonStyle;
  public GUIStyle dropDownBoxStyle;
  public GUIStyle dropDownListStyle;
  public GUIStyle fixedDropButtonStyle;
  public GUIStyle toggleButtonStyle;
  public GUIStyle clearDataButtonStyle;
  public GUIStyle badgesHeaderStyle;
  public GUIStyle badgesStyle;
  public GUIStyle badgeBackgroundStyle;
  public GUIStyle tooltipStyle;
  /// <summary>
  /// Active only while the robots tab is selected, and disabled while a modal window is open.
  /// </summary>
  public RobotPreview robotPreview;
  public Texture2D bannerGradient;
  public Texture2D norlavexLogo;
  /// <summary>
  /// Stays null until the asynchronous load in Start calls back.
  /// </summary>
  private Texture2D HomeScreenLiveImage;

  private Vector2 badgesScroll        = Vector2.zero;
  private Vector2 achievementsScroll  = Vector2.zero;
  private Vector2 sidebarScroll       = Vector2.zero;
  /// <summary>
  /// Empty means the admin popup shows password entry; non-empty means it shows this result message
  /// instead.
  /// </summary>
  private string adminMessage         = string.Empty;
  private string password             = string.Empty;
  private RobotStats robotStats;
  private LoginGUI loginGUI;
  /// <summary>
  /// While true, OnGUI draws the admin window and disables every other control.
  /// </summary>
  private bool enablePassPopup;

  //Variables for the menu Graphics Quality button
  public GUIStyle qualityLabelStyle;
  public GUIStyle qualityButtonStyle;
  public GUIStyle qualityBoxStyle;
  public GUIStyle qualityListStyle;  

  //Varaibles for the Online Update Button
  public bool showUpdateButton = false;
  /// <summary>
  /// Set before the asynchronous version query starts, so later frames do not send another request
  /// while the first is still pending.
  /// </summary>
  private bool bVersionCheckAlreadyRun = false;
  private string downloadURL = string.Empty;
  public GUIStyle updateTextStyle;
  public GUIStyle updateButtonStyle;
  public Rect updateAreaRect;
  private string updateVersion = string.Empty;
  
  void Awake() {
    // Options must be initialised before OnGUI reads sound and quality settings from it.
    Options.Init();
    showUpdateButton = false;
    bVersionCheckAlreadyRun = false;
    // Find the LoginGUI component any_where_ in the scene
    loginGUI = (LoginGUI)FindObjectOfType(typeof(LoginGUI));
    // The robots tab rebuilds these stats whenever the current robot's name differs from the one
    // stored here.
    robotStats = new RobotStats(RobotInfo.current);
  }


  void Start()
  {
      // Image shown on the home page
      string cachepath_tex = "Tables/Images/preview_cs2nhome";
      string onlinepath_tex = "http://www.vendor.example/rvw/preview.png";
      // Takes an online source and a cache path; the callback assigns the texture whenever it
      // arrives, so the home pane must cope with a null image until then.
      WebService.LoadLiveTexture(onlinepath_tex, cachepath_tex, tex => { HomeScreenLiveImage = tex; });
      
      // Called directly so product data and tab width are set before the first OnGUI pass.
      Update();
  
  }
  void Update() {
    // Only a platform change reaches this block. TETRIX shares the nxt product data and MATRIX
    // shares the vex data. After loading, the tab returns to home and the scroll positions reset,
    // because the old category tabs may not exist on the new product.
    if (currentPlatform != PlatformInfo.current.id) {
      currentPlatform = PlatformInfo.current.id;
      switch (currentPlatform) {
        case TPlatformType.TETRIX:
        case TPlatformType.NXT: ProductInfo.current = ProductInfo.ReadFromResource("Tables/nxt"); break;
        case TPlatformType.MATRIX:
        case TPlatformType.VEX: ProductInfo.current = ProductInfo.ReadFromResource("Tables/vex"); break;
        default: Debug.LogError("Unknown product type; cannot load menu product data!"); Application.Quit(); break;
      }
      selected_tab = HOME_TAB;
      sidebarScroll = Vector2.zero;
      achievementsScroll = Vector2.zero;
    }

    // GUI Tab layout per platform
    switch (currentPlatform) {
      // Reapplied every frame. The two platform families get different tab widths (91 and 109
      // pixels) so their category tabs fit the toolbar.
      case TPlatformType.TETRIX:
      case TPlatformType.NXT: tabStyle.fixedWidth = 91.0f; break;
      case TPlatformType.MATRIX:
      case TPlatformType.VEX: tabStyle.fixedWidth = 109.0f; break;
      default: Debug.LogError("Unknown product type; cannot load menu product data!"); Application.Quit(); break;
    }

    // Check the version number if logged in via CS2N and the check hasn't been performed yet.
    if ( (Session.current is CS2N) && !bVersionCheckAlreadyRun && Session.current.IsOnline() ) {
      bVersionCheckAlreadyRun = true;
      ((CS2N) Session.current).ListVersions((CS2N.Download[] downloads) =>
      {
        // Treats the first entry as the newest download; with none published there is nothing to offer.
        if (downloads.Length == 0) return;
        updateVersion = downloads[0].version.ToString();
      Debug.Log ("Current version: " + updateVersion);
        // A positive CompareTo means the published version is newer than the running product. The
        // banner flag is set only inside the URL callback, so the banner appears only once a
        // download URL has come back.
        if (downloads[0].version.CompareTo(ProductInfo.current.version) > 0) {
          ((CS2N) Session.current).GetDownloadUrl(downloads[0], (string url) =>
          {
            downloadURL = url;
            showUpdateButton = true;
          });
        }
      });
    }
  }

  static bool isAnonymous() {
    // Anonymous means either offline or using a guest session; this picks the login/logout button
    // style and the welcome header.
    return !Session.current.IsOnline() || Session.current is GuestSession;
  }

  /// <summary>
  /// Window function with two states chosen by adminMessage. A correct password clears all local
  /// users; either outcome empties the typed password and switches to the message state. The second
  /// OK closes the popup, and CLEAR DATA empties adminMessage before reopening it, so the popup
  /// starts in entry state again.
  /// </summary>
  void adminPasswordPopup(int windowId) {
    GUILayout.Space(10);
    if (string.IsNullOrEmpty(adminMessage)) {
      password = GUILayout.PasswordField(password, '*', GUILayout.ExpandWidth(false), GUILayout.Width(200));
      if (GUILayout.Button("OK")) {
        if (password == ADMIN_PASSWORD) {
          LocalSession.ClearUsers();
          password = string.Empty;
          adminMessage = "All users have been deleted";
        } else {
          password = string.Empty;
          adminMessage = "Incorrect password";
        }
      }
    } else {
      GUILayout.Label(adminMessage);
      if (GUILayout.Button("OK"))
        enablePassPopup = false;
    }
  }
  
  void OnGUI() {
    GUI.skin = skin;

    // Admin password popup for clearing data
    if (enablePassPopup) {
      int windowId = GUIUtility.GetControlID(FocusType.Passive);
      GUILayout.Window(windowId, new Rect(290, 250, 220, 100), adminPasswordPopup, "Enter admin password");
      GUI.BringWindowToFront(windowId);
      GUI.FocusWindow(windowId);
    }
    
    string tooltip = null;

    // When either modal is open, every control drawn after this point is disabled; GUI.enabled is
    // set back to true at the end of OnGUI.
    bool modalActive = loginGUI.isWindowOpen() || enablePassPopup;

    GUI.enabled = !modalActive;
    
    // All layout below is in absolute pixels inside this fixed 800x600 area.
    GUILayout.BeginArea(new Rect(0, 0, 800, 600), backgroundStyle);

    GUILayout.BeginHorizontal(GUILayout.Height(50));
    
    GUILayout.BeginHorizontal(GUILayout.Width(200));
    // The toggle returns true every frame while its tab is selected, so the assignment repeats
    // harmlessly; clicking it while another tab is selected switches to home.
    if (GUILayout.Toggle(selected_tab == HOME_TAB, GUIContent.none, homeButtonStyle) ) {
      selected_tab = HOME_TAB;
    }
    GUIStyle buttonStyle = isAnonymous() ? loginButtonStyle : logoutButtonStyle;
    // One button serves both login and logout; only its style shows the state, and doLogin is
    // called either way.
    if (GUILayout.Button(new GUIContent(), buttonStyle) ) {
      loginGUI.doLogin();
    }
    if (GUILayout.Toggle(selected_tab == OPTIONS_TAB, GUIContent.none, optionsButtonStyle) ) {
      selected_tab = OPTIONS_TAB;
    }
    // Thanks to short-circuit evaluation, the badges toggle is not drawn at all when
    // CS2N.showBadges is false.
    if (CS2N.showBadges && GUILayout.Toggle(selected_tab == BADGES_TAB, GUIContent.none, badgesButtonStyle) ) {
      selected_tab = BADGES_TAB;
    }
    GUILayout.EndHorizontal();
    
    GUILayout.Space(horzPad);
    // Robots comes first, followed by each distinct level category in the order it first appears
    // in the product's level list.
    var tabs = new[] {ROBOTS_TAB}.Concat((from level in ProductInfo.current.levels select GetLevelCategory(level)).Distinct());
    // Returns true only when the selection changed, writing the new tab through the ref.
    if (GUILayout2.ListToolbar(ref selected_tab, tabs, tabStyle)) {
      // on switch
      if (LevelInfo.current == null || GetLevelCategory(LevelInfo.current) != selected_tab) // switch selection of current level if category has changed
        LevelInfo.current = ProductInfo.current.levels.FirstOrDefault(l => GetLevelCategory(l) == selected_tab); // null if category is empty
      // Scroll positions reset so a new category does not open partway down the previous list.
      sidebarScroll = Vector2.zero;
      achievementsScroll = Vector2.zero;
    }

    GUILayout.EndHorizontal();

    robotPreview.gameObject.SetActive(selected_tab == ROBOTS_TAB);
    robotPreview.enabled = GUI.enabled;

    GUILayout.Space(vertPad);
    GUILayout.BeginHorizontal();

    GUILayout.BeginVertical(GUILayout.Width(200));

    // The default case covers every level category tab.
    switch (selected_tab) {
      case BADGES_TAB:
      GUILayout.Box(BADGES_TAB, sidebarHeaderStyle);
      GUILayout.BeginVertical(sidebarBodyStyle);
      GUILayout.Space(10);
      GUILayout.Label(Session.current.GetUserName(), blackTitleTextStyle);
      
      GUILayout.FlexibleSpace();
      
      // The profile link button is drawn only for CS2N sessions.
      if ( (Session.current is CS2N) && GUILayout.Button(new GUIContent(), profileLinkStyle) ) {
        ((CS2N) Session.current).OpenOnlineProfile();
      }
      GUILayout.Space(10);
      GUILayout.EndVertical();
      break;

      case OPTIONS_TAB:
      GUILayout.Box(OPTIONS_TAB, sidebarHeaderStyle);
      GUILayout.BeginVertical(sidebarBodyStyle);
      Options.enableSound = GUILayout.Toggle(Options.enableSound, "Enable Sound", toggleButtonStyle);
      loginGUI.enableLoginPrompt = GUILayout.Toggle(loginGUI.enableLoginPrompt, "Prompt User\nto Login", toggleButtonStyle);

      // Empties the message first so the popup opens in password-entry state.
      if (GUILayout.Button(new GUIContent("CLEAR DATA", @"CLEAR DATA"), qualityButtonStyle)) {
        adminMessage = string.Empty;
        enablePassPopup = true;
      }

      // Graphics Quality Setting
      GUILayout.Label(new GUIContent("Graphics Quality:", "Graphics Quality:"), qualityLabelStyle);
      // Options.graphicsQualityLevel indexes this array directly, so it must be a valid index into
      // QualitySettings.names.
      GUIContent[] qualityNames = Array.ConvertAll(QualitySettings.names, s => new GUIContent(s));
      Options.graphicsQualityLevel = GUI2.ComboBox(GUILayoutUtility.GetRect(qualityNames[Options.graphicsQualityLevel], qualityButtonStyle), Options.graphicsQualityLevel, qualityNames[Options.graphicsQualityLevel], qualityNames, qualityButtonStyle, qualityBoxStyle, qualityListStyle);

      GUILayout.EndVertical();
      break;

      case HOME_TAB:
      string headerText = isAnonymous() ? "WELCOME" : "WELCOME, " + Session.current.GetUserName();
      GUILayout.Box(headerText, sidebarHeaderStyle);
      GUILayout.BeginVertical(sidebarBodyStyle);      
      GUILayout.Label("To get started, click on the Robots tab at the top of the screen to pick a robot.\n\n" +
                      "Then click one of the Category tabs and choose a table.\n\n" +
                      "Finally, click the \"Start Activity\" button to begin the activity.", blackTextStyle);
      GUILayout.FlexibleSpace();
      if (GUILayout.Button(norlavexLogo, GUIStyle.none))
        Application.OpenURL("http://www.publisher.example/");
      GUILayout.Label("Manufactured with intellectual properties from Northfield\nInstitute", blackTextStyle);
      GUILayout.EndVertical();
      break;

      case ROBOTS_TAB:
      GUILayout.Box(ROBOTS_TAB, sidebarHeaderStyle);
      GUILayout.BeginVertical(sidebarBodyStyle);
      var selectedRobot = RobotInfo.current;
      // A single-column grid of robot names; RobotInfo.current is written only when the selection
      // changed.
      if (GUILayout2.ListSelectionGrid(ref selectedRobot, RobotInfo.List, 1, sidebarButtonStyle, r => new GUIContent(r.name)))
        RobotInfo.current = selectedRobot;
      GUILayout.FlexibleSpace();
      GUILayout.EndVertical();
      break;


      default:
      GUILayout.Box(selected_tab, sidebarHeaderStyle);
      sidebarScroll = GUILayout.BeginScrollView(sidebarScroll, sidebarBodyStyle);

      // Saved so each locked level disables only its own toggle while the modal state is kept; it
      // is restored after the loop.
      var prevEnabled = GUI.enabled;
      foreach (var level in ProductInfo.current.levels.Where(l => GetLevelCategory(l) == selected_tab)) {
        // A level is unlocked when every required achievement has passed; a level with no
        // requirements is always unlocked.
        var unlocked = level.requirements.DeRef().All(a => a.passed);
        var style = unlocked ? sidebarButtonStyle : sidebarButtonDisabledStyle;
          GUI.enabled = prevEnabled && unlocked;
        bool isActive = LevelInfo.current == level;
        // The toggle's tooltip is the full level name, which lets the check below tell which level
        // is hovered. The selection changes only when a level that is not already active is
        // clicked.
        if (GUILayout.Toggle(isActive, new GUIContent(GetLevelName(level), level.name), style) && !isActive) {
          LevelInfo.current = level;
          achievementsScroll = Vector2.zero;
        }
        
        // The star is painted only during Repaint, over the left of the toggle just drawn, centred
        // vertically: a 40-pixel row with a 20-pixel star gives a 10-pixel offset. Its hover state
        // means at least one achievement passed and its active state means all passed, so 1 of 3
        // shows hover only and 3 of 3 shows both.
        if (level.achievements.Length > 0 && Event.current.type == EventType.Repaint) {
          var passedTableAchievementsCount = level.achievements.DeRef().Count(a => a.passed);
          Rect lastRect = GUILayoutUtility.GetLastRect();
          lastRect = new Rect(lastRect.x, lastRect.y + (lastRect.height - starStyle.fixedHeight)/2, starStyle.fixedWidth, starStyle.fixedHeight);
          starStyle.Draw(lastRect, passedTableAchievementsCount > 0, passedTableAchievementsCount == level.achievements.Length, false, false);
        }
        // For a locked level under the mouse, the tooltip names the first requirement not yet
        // passed.
        if (!unlocked && GUI.tooltip == level.name) {
          var firstLocked = level.requirements.DeRef().FirstOrDefault(req => !req.passed);
          if (firstLocked != null)
            tooltip = "Earn the \"" + firstLocked.name + "\" badge to access this level";
          else
            tooltip = "You don't have all the badges needed to play this level";
        }
      }
      GUI.enabled = prevEnabled;
      GUILayout.FlexibleSpace();
      GUILayout.EndScrollView();
      break;
    }
    GUILayout.EndVertical();

    GUILayout.Space(horzPad);
    GUILayout.BeginVertical();
    switch (selected_tab) {
      case BADGES_TAB:
      GUILayout.BeginVertical(badgeBackgroundStyle, GUILayout.Height(515f));
      GUILayout.BeginHorizontal();
      GUILayout.Label("Unlocked Achievements", badgesHeaderStyle);
      GUILayout.FlexibleSpace();
      // The button is always drawn, but a refresh fires only when spamClick is false; the
      // coroutine clears the flag after one second, allowing at most one refresh per second.
      if ((Session.current is CS2N) && GUILayout.Button(new GUIContent("Refresh", "ttCS2NRefresh"), refreshCS2NButton) && !spamClick) {
        spamClick = true;
        ((CS2N) Session.current).Refresh(null);
        StartCoroutine("WaitForOneClick");
      }
      if (GUILayout.Button("Create PDF", reportButtonStyle))
        GetComponent<PDFGeneration>().GeneratePDF();
      GUILayout.EndHorizontal();
      GUILayout.Box (new GUIContent(), whiteDividerStyle, GUILayout.Height(1), GUILayout.ExpandWidth(true));
      // BADGES BOX
      badgesScroll = GUILayout.BeginScrollView(badgesScroll);
      // An offline CS2N session shows a loading note above whatever achievements are already
      // available.
      if( (Session.current is CS2N) && !Session.current.IsOnline()) {
        GUILayout.Space(10);
        GUILayout.Label("Loading from CS2N...", whiteTextStyle);
      }
      GUILayout.BeginHorizontal();
      // Counts only passed achievements and starts a new row after every fifth. For example, 12
      // passed badges give rows of 5, 5 and 2.
      int i = 0;
      foreach (var achievement in Session.current.GetAchievements()) {
        if (achievement.passed) {
          // The slug is used as tooltip text so the hovered badge can be matched to its
          // description.
          GUILayout.Label(new GUIContent(achievement.name, achievement.icon.GetImage(), achievement.slug), badgesStyle, GUILayout.Width(100));
          i++;
          if (i % 5 == 0) {
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal();
          }
          if (GUI.tooltip == achievement.slug)
            tooltip = achievement.description;

        }
      }
      GUILayout.EndHorizontal();
      GUILayout.EndScrollView();
      GUILayout.EndVertical();
      break;

      case OPTIONS_TAB:
      // An empty rect in the banner style reserves the same header space the other tabs use.
      GUILayoutUtility.GetRect(new GUIContent (), bannerStyle);
      GUILayout.BeginVertical(bottomContentStyle);
      GUILayout.Label("Enable Sound:", optionsTextStyleBold);
      GUILayout.Label("Toggles sound effects on or off in the game.", optionsTextStyle);
      GUILayout.Space(7);
      GUILayout.Label("Prompt User to Login:", optionsTextStyleBold);
      GUILayout.Label("Controls if you are prompted to log in when the Curriculum Companion opens.", optionsTextStyle);
      GUILayout.Space(7);
      GUILayout.Label("CLEAR DATA:", optionsTextStyleBold);
      GUILayout.Label("Allows you to clear local user data stored on the computer. Password required.", optionsTextStyle);
      GUILayout.Space(7);
      GUILayout.Label("Graphics Quality:", optionsTextStyleBold);
      GUILayout.Label("Controls the visual quality (and performance requirements) of the virtual world.", optionsTextStyle);
      GUILayout.Label("- LOW (FASTER) - Reduces the visual quality of the virtual world. Better for computers with limited graphics processing power.", optionsTextStyle);
      GUILayout.Label("- MEDIUM - Balances the visual quality of the virtual world with graphics processing demands. Default setting. ", optionsTextStyle);
      GUILayout.Label("- HIGH (SLOWER) - Improves the visual quality of the virtual world. Better for computers with sufficient graphics processing power.", optionsTextStyle);
      GUILayout.EndVertical();
      break;

      case HOME_TAB:
      var banner     = ProductInfo.current.banner.GetImage();
      Rect bannerRect = GUILayoutUtility.GetRect(new GUIContent (), bannerStyle);
      GUI.DrawTexture(bannerRect, banner);

      GUILayout.BeginVertical(bottomContentStyle);
      // Live image on the home screen
      if(GUILayout.Button(HomeScreenLiveImage, GUIStyle.none, GUILayout.MaxWidth (bottomContentStyle.fixedWidth), GUILayout.MaxHeight(260))) {
        Application.OpenURL("http://www.vendor.example/rvw/redirect.html");
      }
      GUILayout.EndVertical();
      break;

      case ROBOTS_TAB:
      if (robotStats.info.name != RobotInfo.current.name)
        robotStats = new RobotStats(RobotInfo.current);
      var statsText = new StringBuilder();
      var robotBannerStyle = new GUIStyle(bannerStyle);
      bannerStyle.normal.background = RobotInfo.current.preview.GetImage();
      // The 300-pixel left padding pushes the name and stats to the right side of the banner.
      robotBannerStyle.padding.left = 300;
      GUILayout.BeginVertical(robotBannerStyle);
      GUILayout.FlexibleSpace();
      GUILayout.Label(RobotInfo.current.name, whiteTitleTextStyle);
      // Sizes are multiplied by 100 and shown as whole centimetres, so a size of 0.254 reads "25
      // cm"; wheel radii keep one decimal, so 0.03 reads "3.0cm".
      statsText.Append("Length: " + (robotStats.bounds.size.z * 100f).ToString("F0") + " cm\n");
      statsText.Append("Width: " + (robotStats.bounds.size.x * 100f).ToString("F0") + " cm\n");
      foreach (var wheel in robotStats.wheels)
        statsText.Append(wheel.name + ": " + (wheel.radius * 100f).ToString("F1") + "cm radius\n");
      GUILayout.Label(statsText.ToString(), whiteTextStyle);
      GUILayout.FlexibleSpace();
      GUILayout.EndVertical();
      GUILayout.BeginHorizontal(bottomContentStyle);
      GUILayout.FlexibleSpace();
      GUILayout.EndHorizontal();
      break;

      default:
      // This pane needs LevelInfo.current to be non-null. The group clips the banner, which draws
      // the level preview, a gradient over it, and the schematic aligned right and centred
      // vertically. For example, with a banner 600 wide and 200 high, a 150x100 schematic and 10
      // padding, the schematic lands at x 440, y 50.
      GUI.BeginGroup(GUILayoutUtility.GetRect (new GUIContent (), bannerStyle));
      Rect bannerPreviewRect = new Rect(0, 0, bannerStyle.fixedWidth, bannerStyle.fixedHeight);
      GUI.DrawTexture(bannerPreviewRect, LevelInfo.current.preview.GetImage(), ScaleMode.ScaleAndCrop);
      GUI.DrawTexture(bannerPreviewRect, bannerGradient, ScaleMode.ScaleAndCrop);
      var schematic = LevelInfo.current.schematic.image.GetImage();
      GUI.DrawTexture(new Rect(bannerStyle.fixedWidth - schematic.width - bannerStyle.padding.right, (bannerStyle.fixedHeight - schematic.height)/2, schematic.width, schematic.height), schematic, ScaleMode.ScaleToFit);
      GUI.EndGroup();

      GUILayout.BeginHorizontal(bottomContentStyle, GUILayout.Height(280f));
      GUILayout.BeginVertical(GUILayout.Width(248));
      GUILayout.Label(GetLevelName(LevelInfo.current), blackTitleTextStyle);
      GUILayout.Label(LevelInfo.current.description, blackTextStyle);
      // The button is evaluated before the document check, so it is always drawn.
      if (GUILayout.Button("Specification Document", pdfButtonStyle) && LevelInfo.current.documents.Any()) {
        // The parent folder of Application.dataPath is taken as the install folder.
        string installDir = Path.GetDirectoryName(Application.dataPath);
        // The document path is the install folder, then the product's document base, then the
        // level's first document; a level with no documents opens nothing.
        string docPath = Path.Combine(Path.Combine(installDir, ProductInfo.current.documentbase), LevelInfo.current.documents.First().href);
        Application.OpenURL("file://" + docPath);
        Debug.Log ("PDF button -> " + docPath);
      }

      GUILayout.FlexibleSpace();
      GUILayout.EndVertical();
      GUILayout.Box (new GUIContent(), blackDividerStyle, GUILayout.Width(1), GUILayout.ExpandHeight(true));
      GUILayout.BeginVertical();
      // Null entries in this list are skipped below.
      var levelAchs = LevelInfo.current.achievements.DeRef();
      GUILayout.Label("Achievements", achievementListHeadingStyle);
      if (levelAchs.Any()) {
        achievementsScroll = GUILayout.BeginScrollView(achievementsScroll);
        foreach (var achievement in levelAchs) {
          if (achievement != null) {
            GUILayout.Label(new GUIContent(achievement.name, achievement.slug), achievementListStyle);
            if (Event.current.type == EventType.Repaint) {
              Rect lastRect = GUILayoutUtility.GetLastRect();
              lastRect      = new Rect(lastRect.x, lastRect.y + (lastRect.height - starStyle.fixedHeight) / 2, starStyle.fixedWidth, starStyle.fixedHeight);
              // Hover and active both follow the passed flag, so a passed achievement shows a full
              // star and an unpassed one shows none.
              starStyle.Draw(lastRect, achievement.passed, achievement.passed, false, false);
            }
            if (achievement.slug == GUI.tooltip)
              tooltip = achievement.description;
          }
        }
        GUILayout.EndScrollView();
      } else {
        GUILayout.Label("No Achievements", blackTextStyle);
      }
      
      GUILayout.FlexibleSpace();
      
      GUILayout.Label("Current Robot: " + RobotInfo.current.name, blackTextStyle);
      GUILayout.Space(8);
      
      GUILayout.BeginHorizontal();
      GUILayout.FlexibleSpace();
      // With exactly one starting point, it is shown as a fixed box; otherwise a combo box lets
      // the user choose and writes back only on change.
      if(LevelInfo.current.startpoints.Length == 1) {
        GUILayout.Label("Fixed starting point:", blackTextStyle);
        GUILayout.Box(LevelInfo.currentStartingPoint.desc, fixedDropButtonStyle, GUILayout.Width(100));
      }
      else {
        GUILayout.Label("Choose a starting point:", blackTextStyle);
        var startingPoint = LevelInfo.currentStartingPoint;
        if (GUI2.ListComboBox(GUILayoutUtility.GetRect(dropDownButtonStyle.fixedWidth, dropDownButtonStyle.fixedHeight), ref startingPoint, LevelInfo.current.startpoints, dropDownButtonStyle, dropDownBoxStyle, dropDownListStyle, sp => new GUIContent(sp.desc)))
          LevelInfo.currentStartingPoint = startingPoint;
      }
      GUILayout.FlexibleSpace();
      GUILayout.EndHorizontal();      

      GUILayout.Space(18);
      if (GUILayout.Button(new GUIContent(), startButtonStyle)) {
      Debug.Log ("Start Activity Button");
        // Loads the level's scene using the robot and starting point already chosen.
        LevelInfo.current.scene.Load();
      }
      GUILayout.EndVertical();
      GUILayout.EndHorizontal();
      break;
    }
    GUILayout.EndVertical();
    GUILayout.EndHorizontal();

    GUILayout.FlexibleSpace();


    // Bottom Bar
    GUILayout.BeginHorizontal();
    GUILayout.Label(ProductInfo.current.name,      marginTextStyle);
    GUILayout.FlexibleSpace();
    GUILayout.Label("v" + ProductInfo.current.version, marginTextStyle);
    GUILayout.FlexibleSpace();
    GUILayout.Label(ProductInfo.current.copyright, marginTextStyle);
    GUILayout.EndHorizontal();

    GUILayout.EndArea();
    
    // Update Banner
    if (showUpdateButton && selected_tab == HOME_TAB) {
      GUILayout.BeginArea(updateAreaRect);
      GUILayout.Label("NEW VERSION: " + updateVersion + " AVAILABLE!", updateTextStyle);
      if (GUILayout.Button("DOWNLOAD NOW", updateButtonStyle)) {
        // Falls back to a general download page when no URL was set.
        if (string.IsNullOrEmpty(downloadURL))
          downloadURL = @"http://www.network.example/activities/robot-virtual-worlds";
        Application.OpenURL(downloadURL);
      }      
      GUILayout.EndArea();
    }
    
    // Tooltip    
    if (GUI.enabled && tooltip != null) {
      // Placed 10 pixels below and right of the mouse, then pulled back inside the screen. For
      // example, with the mouse at x 700, a 200-wide tooltip would end at 910, so on an 800-wide
      // screen x becomes 600.
      var tooltipRect = new Rect(Event.current.mousePosition.x + 10, Event.current.mousePosition.y + 10, tooltipStyle.fixedWidth, tooltipStyle.CalcHeight(new GUIContent(tooltip), tooltipStyle.fixedWidth));
      if (tooltipRect.xMax > Screen.width)
        tooltipRect.x = Screen.width - tooltipRect.width;
      if (tooltipRect.yMax > Screen.height)
        tooltipRect.y = Screen.height - tooltipRect.height;
      GUI.Label(tooltipRect, tooltip, tooltipStyle);
    }

    // Restores GUI.enabled so a modal state does not leak into later GUI code.
    GUI.enabled = true;
  }

  
  /// <summary>
  /// Set when a refresh is requested and cleared by WaitForOneClick.
  /// </summary>
  private bool spamClick = false;
  /// <summary>
  /// Started by its name as a string, so renaming the method breaks the call in OnGUI.
  /// </summary>
  IEnumerator WaitForOneClick() {
    yield return new WaitForSeconds(1);
    spamClick = false;
  }
}
