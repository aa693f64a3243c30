using UnityEngine;

/// <summary>
/// Saved player settings and totals. Music and sound are stored as 0 for on and 1 for off; a
/// missing key reads as on.
/// </summary>
public static class Constants
{
    public static int GetTotalCash()
    {
        return PlayerPrefs.GetInt("TotalCash");
    }

    public static int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore");
    }

    // Adds a level's bonus to the saved total.
    public static void SetTotalScore(int bonus)
    {
        PlayerPrefs.SetInt("TotalScore", GetTotalScore() + bonus);
    }

    public static bool isMusicOn()
    {
        return PlayerPrefs.GetInt("music", 0) == 0;
    }

    public static bool isSoundOn()
    {
        return PlayerPrefs.GetInt("sound", 0) == 0;
    }

    public static void setMusic(int val)
    {
        PlayerPrefs.SetInt("music", val);
    }

    public static void setSound(int val)
    {
        PlayerPrefs.SetInt("sound", val);
    }

    public static string GetVehicleControl()
    {
        return PlayerPrefs.GetString("VehicleControl");
    }

    public static void SetVehicleControl(string val)
    {
        PlayerPrefs.SetString("VehicleControl", val);
    }
}
