/*
 * Runs the main menu panel. Most buttons become payload-free `ViewEvent` messages for the
 * `MenuViewPresenter`, which is attached in `Start`. `InitPanel` resets `Time.timeScale` to 1,
 * because the game-over panel freezes time and the value survives a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuView : ViewMono
{
    public const string btnMore = "btnMore";

    public const string btnPlay = "btnPlay";

    public const string btnExit = "btnExit";
    public const string btnRate = "btnRate";
    public const string btnShare = "btnShare";
    public const string btnRank = "btnRank";
    public const string btnLevel = "btnLevel";
    public const string btnSet = "btnSet";
    public const string btnGetFree = "btnGetFree";

    public const string btnGame1 = "btnGame1";

    public const string txtTickets = "txtTickets";

    protected override void Awake()
    {
        base.Awake();
    }
    private void Start()
    {
        // Unlike the other views, the presenter is added in `Start`, so it exists only after every
        // `Awake` has run.
        base.gameObject.AddComponent<MenuViewPresenter>();
    }

    protected override void InitPanel()
    {
        base.InitPanel();
        // `OverView.Show` sets `timeScale` to 0 and then returns to scene 0. Without this reset,
        // the menu would open frozen.
        Time.timeScale = 1;

    }
    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
            return true;
        var go = btn.name;
        if (go == btnMore)
        {
            OnSendMessage(ViewEvent.MoreGame);
            return true;
        }

        if (go == btnRate)
        {
            OnSendMessage(ViewEvent.Rate);
            return true;
        }
        if (go == btnLevel)
        {
            OnSendMessage(ViewEvent.Level);
            return true;
        }

        if (go == btnRank)
        {
            OnSendMessage(ViewEvent.Rank);
            return true;
        }
        // Play sends `Next` and then deactivates the menu's own view object directly.
        if (go == btnPlay)
        {
            OnSendMessage(ViewEvent.Next);
            ViewObject.SetActive(false);
            return true;
        }

        // Exit calls the Java helper's static `exit` method directly rather than sending an event.
        if (go == btnExit)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("exit");
            return true;
        }

        
        if (go == btnGame1)
        {
            OnSendMessage(ViewEvent.Game1);
            return true;
        }

        if (go== btnShare)
        {
            OnSendMessage(ViewEvent.Share);
            return true;
        }
        if (go== btnSet)
        {
            OnSendMessage(ViewEvent.Set);
            return true;
        }
        if (go == btnGetFree)
        {
            OnSendMessage(ViewEvent.FreeCoins);
            return true;
        }


        // Names matched by no branch still count as handled.
        return true;
    }

   


}
