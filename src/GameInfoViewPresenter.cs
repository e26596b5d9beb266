/*
 * Passes each in-game value it receives, such as score, speed, gear, distance, time or a
 * background color, unchanged to the matching GameInfoView member.
 */
using UnityEngine;

public class GameInfoViewPresenter : ViewPresenterMono<GameInfoViewPresenter, GameInfoView>
{
    public void ShowOrHideHighSpeed(bool b)
    {
        ViewComponent.ShowOrHideHighSpeed(b);
    }

    public void UpdateHighSpeed(float f)
    {
        ViewComponent.HighSpeedOnce = f;
    }

    public void UpdateScore(int score)
    {
        ViewComponent.Score = score;
    }

    public void UpdateCurrentSpeed(float speed)
    {
        ViewComponent.CurrentSpeed = speed;
    }

    public void UpdateGear(int gear)
    {
        ViewComponent.Gear = gear;
    }

    public void UpdateDistance(float f)
    {
        ViewComponent.Distance = f;
    }

    public void UpdateTime(int t)
    {
        ViewComponent.Time = t;
    }

    /// <summary>
    /// The flag goes straight through; GameInfoView decides which readout it selects.
    /// </summary>
    public void ShowTimeOrDisantce(bool b)
    {
        ViewComponent.ShowTimeOrDisantce(b);
    }

    public void SetImgColorBgColor(Color c)
    {
        ViewComponent.ImgTimeBgColor = c;
    }
}
