/*
 * Reads and writes player settings and selections in PlayerPrefs. On/off options are stored as
 * strings and parsed back to bool, and the chosen moto and scene are stored as integer indices
 * that default to 0.
 */
using UnityEngine;

public class GameStatus
{
    public static bool GetSoundStatus()
    {
        // The setters take a string, so only values that bool.Parse accepts, such as "true" or
        // "False", keep this getter from throwing. Sound is on by default.
        return bool.Parse(PlayerPrefs.GetString("SoundStatus","true"));
    }

    public static void SetSoundStatus(string isSound)
    {
        PlayerPrefs.SetString("SoundStatus", isSound);
    }

    public static bool GetVibrateStatus()
    {
        return bool.Parse(PlayerPrefs.GetString("VibrateStatus", "true"));
    }

    public static void SetVibrateStatus(string isVibrate)
    {
        PlayerPrefs.SetString("VibrateStatus", isVibrate);
    }

    public static int GetCurrentMoto()
    {
        return PlayerPrefs.GetInt("CurrentMoto", 0);
    }

    public static void SetCurrentMoto(int index)
    {
        PlayerPrefs.SetInt("CurrentMoto", index);
    }

    public static int GetCurrentScene()
    {
        return PlayerPrefs.GetInt("CurrentScene", 0);
    }

    public static void SetCurrentScene(int index)
    {
        PlayerPrefs.SetInt("CurrentScene", index);
    }

    public static bool GetVisualAngleStatus()
    {
        return bool.Parse(PlayerPrefs.GetString("VisualAngleStatus", "true"));
    }

    public static void SetVisualAngleStatus(string isVisualAngle)
    {
        PlayerPrefs.SetString("VisualAngleStatus", isVisualAngle);
    }

    public static bool GetJoystickStatus()
    {
        // Unlike the other toggles, the joystick option is off when nothing has been saved.
        return bool.Parse(PlayerPrefs.GetString("JoystickStatus", "false"));
    }

    public static void SetJoystickStatus(string isJoystick)
    {
        PlayerPrefs.SetString("JoystickStatus", isJoystick);
    }
}
