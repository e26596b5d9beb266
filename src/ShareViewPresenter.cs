public class ShareViewPresenter : ViewPresenterMono<ShareViewPresenter, ShareView>
{
    /// <summary>
    /// Opens the i-th game of the cross-promotion list in the store, when the list has one.
    /// </summary>
    public static void OpenGame(int i)
    {
        if (AdsWL.gameWLManager.gameWLS.Count > i)
        {
            GameManager.OpenDownload(((GameWL)AdsWL.gameWLManager.gameWLS[i]).package);
        }
    }

    /// <summary>
    /// The prompt as the "MORE" list: the games, without yes and no.
    /// </summary>
    public void ShowMore()
    {
        ShowPanel();
        ViewComponent.HideYesNo();
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Game1:
                OpenGame(0);
                break;
            case ViewEvent.Game2:
                OpenGame(1);
                break;
        }
    }
}
