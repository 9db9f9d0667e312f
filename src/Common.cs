using UnityEngine;

/// <summary>
/// State shared by the screens and the ride: the options read at start, the ride's flags and the
/// house ad that the ad service delivers.
/// </summary>
public class Common
{
    public static bool isSound = true;
    public static bool isVibrat = true;
    public static bool isJoystick = false;
    public static bool gameVisualAngle = true;
    public static bool isMph = true;

    public static bool isPause = false;
    public static bool isCrash = false;
    public static bool isGameOver = false;
    public static bool isControl = false;
    // An overlay (help, settings, leaderboard, quit) is open.
    public static bool isSetting = false;

    public static int currentMoto = 0;
    public static int gameRoad = 0;
    public static int gameLevel = 1;
    // Raised by each replay or return to the menu; an interstitial shows from 5.
    public static int showADTimes = 0;

    public static Texture icon;
    public static Texture bigIcon;
    public static string recommandUrl;

    // Names for the other riders on the leaderboard.
    public static string[] NAME = new string[] { "Jack", "Lucy", "Tom", "Anna", "Max", "Mia", "Leo", "Emma",
        "Sam", "Nina", "Ben", "Eva", "Dan", "Zoe", "Ivan", "Yuki" };
}
