/*
 * Runs the race screen. On start it asks GameMgr to set up the race, and on each show it hides the
 * pedal buttons that do not belong to the player's control setting. Button presses and releases
 * reach Execute as view events carrying a bool. The steering, pedal and boost flags are copied
 * into GameMgr for the race to read, while horn and camera act only on the press.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameViewPresenter : ViewPresenterMono<GameViewPresenter, GameView>
{
    // The throttle/brake pair of each control setting.
    public const string controls = "WGA";

    void Start()
    {
        GameMgr.Instance.InitRace();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ShowControl();
    }

    /// <summary>
    /// Shows only the throttle and brake of the chosen control setting.
    /// </summary>
    public void ShowControl()
    {
        // Control picks one character, e.g. Control 1 takes the second; it must be 0 to 2, or
        // Substring throws.
        string pair = controls.Substring(PlayerManager.Instance.player.Control, 1);
        // true also finds inactive buttons, so ones hidden by an earlier setting are shown again.
        foreach (Button b in ViewComponent.GetComponentsInChildren<Button>(true))
        {
            if (b.name.StartsWith("btnThrottle") || b.name.StartsWith("btnBrake"))
            {
                b.gameObject.SetActive(b.name.EndsWith(pair));
            }
        }
    }

    public void UpdateImgFull(float f)
    {
        ViewComponent.UpdateImgFull(f);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        GameMgr gameMgr = GameMgr.Instance;
        Player player = PlayerManager.Instance.player;
        switch (ve)
        {
            case ViewEvent.Left:
                gameMgr.left = (bool)o;
                break;
            case ViewEvent.Right:
                gameMgr.right = (bool)o;
                break;
            case ViewEvent.Throttle:
                gameMgr.throttle = (bool)o;
                break;
            case ViewEvent.Brake:
                gameMgr.brake = (bool)o;
                break;
            case ViewEvent.Full:
                gameMgr.full = (bool)o;
                break;
            case ViewEvent.Horn:
                if ((bool)o)
                {
                    SoundManager.Instance.PlayAudio("horn");
                }
                break;
            case ViewEvent.CameraChange:
                if ((bool)o)
                {
                    // Cycles 0, 1, 2 and back, e.g. 2 becomes 0.
                    player.Camera = (player.Camera + 1) % 3;
                }
                break;
            case ViewEvent.Pause:
                GameManager.GamePause(ViewPresenterMono<PauseViewPresenter, PauseView>.Instance.ShowPanel);
                break;
        }
    }
}
