/// <summary>
/// Handles the main menu's buttons. Next opens the garage and, until GameMgr's isShowSign is set,
/// the sign-in as well. The other buttons open settings, rating, sharing, rewarded ads, the
/// more-games list or the first cross-promotion game. ShowRank and ShowLevel are static so the
/// pause and game-over screens reuse them.
/// </summary>
public class MenuViewPresenter : ViewPresenterMono<MenuViewPresenter, MenuView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr.Instance.menuBack = false;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Next:
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
                if (!GameMgr.Instance.isShowSign)
                {
                    ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowSign();
                }
                break;
            case ViewEvent.Set:
                ViewPresenterMono<SetViewPresenter, SetView>.Instance.ShowSeting();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Rank:
                ShowRank();
                break;
            case ViewEvent.Level:
                ShowLevel();
                break;
            case ViewEvent.FreeCoins:
                AdsManager.ShowRewardAds();
                break;
            case ViewEvent.MoreGame:
                // ShowMore is passed to MoreGame as a callback, not called directly here.
                GameManager.MoreGame(ViewPresenterMono<ShareViewPresenter, ShareView>.Instance.ShowMore);
                break;
            case ViewEvent.Game1:
                ShareViewPresenter.OpenGame(0);
                break;
        }
    }

    /// <summary>
    /// Submits the best score and opens the leaderboards, as the garage does.
    /// </summary>
    public static void ShowRank()
    {
        GameManager.submitScore("YOUR_LEADERBOARD_ID", PlayerManager.Instance.BestScore());
        GameManager.ShowLeaderboardsRequested();
    }

    public static void ShowLevel()
    {
        // Both methods submit the best of the three mode scores before the board or the
        // achievements open.
        GameManager.submitScore("YOUR_LEADERBOARD_ID", PlayerManager.Instance.BestScore());
        GameManager.ShowAchievementsRequested();
    }
}
