/*
 * Runs the settings window and holds the setting changes it shares with the pause screen.
 * ChangeSetting writes each choice into the player's saved values and applies sound and mirror
 * changes right away. OnOff gives the on or off label for a flag. ShowSeting loads the dropdowns
 * from the saved choices before drawing the labels.
 */
using UnityEngine;

public class SetViewPresenter : ViewPresenterMono<SetViewPresenter, SetView>
{
    public void ShowSeting()
    {
        ViewComponent.ShowSetWindow();
        Player player = PlayerManager.Instance.player;
        ViewComponent.dropControl.value = player.Control;
        ViewComponent.dropCamera.value = player.Camera;
        UpdateTexts();
    }

    void UpdateTexts()
    {
        ViewComponent.UpdateSound(OnOff(PlayerManager.Instance.player.Sound));
        ViewComponent.UpdateMirrors(OnOff(PlayerManager.Instance.player.Mirrors));
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        // Every event of this view goes through ChangeSetting; other events change nothing, but
        // the labels are redrawn anyway.
        ChangeSetting(ve, o);
        UpdateTexts();
    }

    public static string OnOff(bool b)
    {
        return b ? SetView.on : SetView.off;
    }

    /// <summary>
    /// Sound and Mirrors toggle, ControlChange and CameraChange keep the choice; the settings
    /// window and the pause screen share them through the player.
    /// </summary>
    public static void ChangeSetting(ViewEvent ve, object o)
    {
        Player player = PlayerManager.Instance.player;
        switch (ve)
        {
            case ViewEvent.Sound:
                player.Sound = !player.Sound;
                SoundManager.Instance.UpdateSound();
                break;
            case ViewEvent.Mirrors:
                player.Mirrors = !player.Mirrors;
                RealtimeReflection reflection = FindObjectOfType<RealtimeReflection>();
                // When the scene has no RealtimeReflection, only the saved flag changes.
                if (reflection != null)
                {
                    reflection.enabled = player.Mirrors;
                }
                break;
            case ViewEvent.ControlChange:
                // o is the dropdown's index.
                player.Control = (int)o;
                break;
            case ViewEvent.CameraChange:
                player.Camera = (int)o;
                break;
        }
    }
}
