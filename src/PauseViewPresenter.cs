/*
 * Runs the pause screen. Showing it sets GameMgr to PAUSE, freezes scaled time, and fills in the
 * run's score, distance, misses and top speed along with the current settings. Resume undoes both
 * the state and the time scale. Leaving ends the car trial, then either goes back to the garage
 * scene or restarts the race. Setting changes take the same path as the settings window, and the
 * race's pedal buttons are redrawn at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseViewPresenter : ViewPresenterMono<PauseViewPresenter, PauseView>
{
    /// <summary>
    /// Stops time and shows the race's values and the settings.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr gameMgr = GameMgr.Instance;
        gameMgr.GameState = GameState.PAUSE;
        // With timeScale 0, time-scaled movement and physics halt; only Resume here sets it back
        // to 1.
        Time.timeScale = 0;
        ViewComponent.UpdatePauseInfo(gameMgr.score, gameMgr.distance, gameMgr.miss, gameMgr.highSpeed);
        Player player = PlayerManager.Instance.player;
        ViewComponent.dropControl.value = player.Control;
        ViewComponent.dropCamera.value = player.Camera;
        UpdateTexts();
    }

    void UpdateTexts()
    {
        ViewComponent.UpdateSound(SetViewPresenter.OnOff(PlayerManager.Instance.player.Sound));
        ViewComponent.UpdateMirrors(SetViewPresenter.OnOff(PlayerManager.Instance.player.Mirrors));
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Resume:
                HidePanel();
                GameMgr.Instance.GameState = GameState.GAME;
                Time.timeScale = 1;
                break;
            case ViewEvent.LoadScene:
                // The run ends here, and with it a trial, as at game over.
                CarManager.Instance.EndTrial();
                // true: back to the garage; false: the race again.
                if ((bool)o)
                {
                    // Scene 0 is the first scene in the build list; it loads in the callback
                    // handed to BackMenu.
                    GameManager.BackMenu(() => SceneManager.LoadScene(0));
                }
                else
                {
                    GameMgr.Instance.StartGame();
                }
                break;
            case ViewEvent.Sound:
            case ViewEvent.Mirrors:
            case ViewEvent.ControlChange:
            case ViewEvent.CameraChange:
                SetViewPresenter.ChangeSetting(ve, o);
                UpdateTexts();
                // Only ControlChange alters which buttons show, but the refresh runs for all four
                // events.
                ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowControl();
                break;
            case ViewEvent.Rank:
                MenuViewPresenter.ShowRank();
                break;
            case ViewEvent.Level:
                MenuViewPresenter.ShowLevel();
                break;
            case ViewEvent.Game1:
                ShareViewPresenter.OpenGame(0);
                break;
        }
    }
}
