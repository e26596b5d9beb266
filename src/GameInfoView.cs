/*
 * Write-only properties push in-game HUD values (time, distance, score, speed, gear and top speed)
 * into the label and image entries held by the base class, and two methods show or hide HUD
 * elements. Awake attaches a GameInfoViewPresenter after base initialisation.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameInfoView : ViewMono  {

    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<GameInfoViewPresenter>();
    }

    public Color ImgTimeBgColor
    {
        set { ImgDict["imgTimeBg"].color = value; }
    }

    public float Time
    {
        set { TextDict["txtTime"].text = value.ToString(); }
    }

    public float Distance
    {
        // Rounded to two decimals, so 3.14159 shows 3.14.
        set { TextDict["txtDis"].text = System.Math.Round(value, 2).ToString(); }
    }

    public int Score
    {
        set
        {
            TextDict["txtScore"].text = value.ToString();
            // Switching txtPassScore off and on again fires its OnDisable and OnEnable, so
            // anything started on enable restarts with each new score.
            TextDict["txtPassScore"].gameObject.SetActive(false);
            TextDict["txtPassScore"].gameObject.SetActive(true);
        }
    }

    public float CurrentSpeed
    {
        // The cast truncates, so 87.9 shows 87.
        set { TextDict["txtCurrentSpeed"].text = ((int)value).ToString(); }
    }
    //当前档
    public int Gear
    {
        // The value is zero-based and shown one-based, so 0 shows 1.
        set { TextDict["txtCurrentGear"].text = (value + 1).ToString(); }
    }

    public float HighSpeedOnce
    {
        set { TextDict["txtHighSpeed"].text = System.Math.Round(value, 1).ToString(); }
    }

    public void ShowOrHideHighSpeed(bool b)
    {
        if (b)
        {
            if (!ImgDict["imgHighSpeed"].gameObject.activeSelf)
            {
                ImgDict["imgHighSpeed"].gameObject.SetActive(true);
            }
        }
        else
        {
            if (ImgDict["imgHighSpeed"].gameObject.activeSelf)
            {
                ImgDict["imgHighSpeed"].gameObject.SetActive(false);
            }
        }
    }

    public void ShowTimeOrDisantce(bool b)
    {
        ImgDict["imgTime"].gameObject.SetActive(b);
    }
}
