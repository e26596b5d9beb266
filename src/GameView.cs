/*
 * Runs the in-race controls. Every button gets a press and release listener, and HandPress turns
 * each known button name into a view event carrying true on press and false on release. Three
 * brake variants share one event, as do three throttle variants. Clicks go through HandButton,
 * which acts only on the pause button beyond what the base class handles, and UpdateImgFull sets
 * the fill of the imgFull bar.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class GameView : ViewMono {

    public const string btnSteerLeft = "btnSteerLeft";
    public const string btnSteerRight = "btnSteerRight";

    public const string btnFull = "btnFull";    //氮气
    public const string btnBrakeW = "btnBrakeW";
    public const string btnThrottleW = "btnThrottleW";
    public const string btnBrakeG = "btnBrakeG";
    public const string btnThrottleG = "btnThrottleG";
    public const string btnThrottleA = "btnThrottleA";
    public const string btnBrakeA = "btnBrakeA";

    public const string btnHorn = "btnHorn";

    public const string btnCamera = "btnCamera";

    private Image imgFull;




    protected override void Awake()
    {
        // Marks the player as having played a game before base initialisation runs.
        if (!PlayerManager.Instance.player.IsPlayedGame)
        {
            PlayerManager.Instance.player.IsPlayedGame = true;
        }
        base.Awake();
        gameObject.AddComponent<GameViewPresenter>();
    }

    protected override void InitPanel()
    {
        base.InitPanel();
        // Adds a press/release listener to every button in ButtonDict; buttons with no case in
        // HandPress produce no event.
        foreach (Button btn in ButtonDict.Values)
        {
            EventTriggerListener listener = btn.gameObject.AddComponent<EventTriggerListener>();
            listener.onDown += OnDown;
            listener.onUp += OnUp;
        }

        // Cached after base.InitPanel, which must have filled ImgDict with an imgFull entry.
        imgFull = ImgDict["imgFull"];
    }

    /// <summary>
    /// Events are sent only when a handler is attached, and names with no case are ignored.
    /// </summary>
    void HandPress(GameObject go, bool b)
    {
        switch (go.name)
        {
            case btnSteerLeft:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Left, b);
                }
                break;
            case btnSteerRight:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Right, b);
                }
                break;
            case btnFull:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Full, b);
                }
                break;
            // All three variants send the same Brake event, just as the three throttle variants
            // below all send Throttle.
            case btnBrakeW:case btnBrakeG: case btnBrakeA:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Brake, b);
                }
                break;
            case btnThrottleW: case btnThrottleG: case btnThrottleA:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Throttle, b);
                }
                break;
            case btnHorn:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.Horn, b);
                }
                break;
            case btnCamera:
                if (OnSendMessage != null)
                {
                    OnSendMessage(ViewEvent.CameraChange, b);
                }
                break;
        }
    }

    void OnUp(GameObject go)
    {
        HandPress(go, false);
    }

    void OnDown(GameObject go)
    {
        HandPress(go, true);
    }


    public void UpdateImgFull(float f)
    {
        // Scales by 0.1, so a value of 10 fills the bar and 5 fills half of it.
        imgFull.fillAmount = f * 0.1f;
    }

    /// <summary>
    /// Always returns true, whether or not the name matched.
    /// </summary>
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
        {
            return true;
        }

        if (btn.name == "btnPause")
        {
            Debug.Log("====> GameView.HandButton");
            OnSendMessage(ViewEvent.Pause, null);
            // Exceptions from the Java call are swallowed, so the Pause event already sent stands
            // either way.
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.selrobex.KdTool");
                jc.CallStatic("showKds", "native", 5);
            }
            catch { }
        }
        return true;
        
    }
}
