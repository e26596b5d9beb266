/*
 * Wraps PlayerPrefs: each property reads or writes its own key on every access, with nothing
 * cached, so any Player instance sees the same values. Bools are stored as 1 or 0 through GetBool
 * and SetBool. The three best scores live under keys built from the mode number. Defaults apply
 * until a key is first written: no coins, tickets or scores, sound and mirrors on, and control and
 * camera at 0.
 */
using UnityEngine;

/// <summary>
/// The player's values and settings, each kept in PlayerPrefs under its own name.
/// </summary>
public class Player
{
    public int Coins { get { return PlayerPrefs.GetInt("Coins", 0); } set { PlayerPrefs.SetInt("Coins", value); } }
    public int Tickets { get { return PlayerPrefs.GetInt("Tickets", 0); } set { PlayerPrefs.SetInt("Tickets", value); } }

    /// <summary>
    /// These use the same keys as GetScore, e.g. Score1 reads "Score1".
    /// </summary>
    public int Score0 { get { return GetScore(0); } set { SetScore(0, value); } }
    public int Score1 { get { return GetScore(1); } set { SetScore(1, value); } }
    public int Score2 { get { return GetScore(2); } set { SetScore(2, value); } }

    public bool Removeads { get { return GetBool("Removeads", false); } set { SetBool("Removeads", value); } }
    public bool IsGetedGift { get { return GetBool("IsGetedGift", false); } set { SetBool("IsGetedGift", value); } }
    public bool IsPlayedGame { get { return GetBool("IsPlayedGame", false); } set { SetBool("IsPlayedGame", value); } }
    /// <summary>
    /// The single unlock flag for every map past the first.
    /// </summary>
    public bool Map1 { get { return GetBool("Map1", false); } set { SetBool("Map1", value); } }

    // The last sign-in; it starts long past, so the first day can be claimed at once.
    public int Year { get { return PlayerPrefs.GetInt("Year", 2000); } set { PlayerPrefs.SetInt("Year", value); } }
    /// <summary>
    /// Month and Day start at 1; Hour, Minute and Second start at 0.
    /// </summary>
    public int Month { get { return PlayerPrefs.GetInt("Month", 1); } set { PlayerPrefs.SetInt("Month", value); } }
    public int Day { get { return PlayerPrefs.GetInt("Day", 1); } set { PlayerPrefs.SetInt("Day", value); } }
    public int Hour { get { return PlayerPrefs.GetInt("Hour", 0); } set { PlayerPrefs.SetInt("Hour", value); } }
    public int Minute { get { return PlayerPrefs.GetInt("Minute", 0); } set { PlayerPrefs.SetInt("Minute", value); } }
    public int Second { get { return PlayerPrefs.GetInt("Second", 0); } set { PlayerPrefs.SetInt("Second", value); } }
    public int SignDay { get { return PlayerPrefs.GetInt("SignDay", 0); } set { PlayerPrefs.SetInt("SignDay", value); } }

    // Settings: shared by the settings window and the pause screen.
    public bool Sound { get { return GetBool("Sound", true); } set { SetBool("Sound", value); } }
    public bool Mirrors { get { return GetBool("Mirrors", true); } set { SetBool("Mirrors", value); } }
    /// <summary>
    /// Control indexes GameViewPresenter.controls, so it must stay within 0 to 2; Camera cycles 0
    /// to 2 in the race.
    /// </summary>
    public int Control { get { return PlayerPrefs.GetInt("Control", 0); } set { PlayerPrefs.SetInt("Control", value); } }
    public int Camera { get { return PlayerPrefs.GetInt("Camera", 0); } set { PlayerPrefs.SetInt("Camera", value); } }

    /// <summary>
    /// The best score of a mode (type).
    /// </summary>
    public int GetScore(int type)
    {
        // The key is "Score" plus the number, e.g. type 2 uses "Score2".
        return PlayerPrefs.GetInt("Score" + type, 0);
    }

    public void SetScore(int type, int score)
    {
        PlayerPrefs.SetInt("Score" + type, score);
    }

    static bool GetBool(string key, bool defaultValue)
    {
        // A stored value other than 1, such as 2, reads as false.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
