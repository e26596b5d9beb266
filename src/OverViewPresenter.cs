public class OverViewPresenter : ViewPresenterMono<OverViewPresenter, OverView>
{
    // The coins already paid for this race's score; each race loads a new scene and so a new presenter.
    int paidCoins;

    /// <summary>
    /// The end of a run: the score earns coins (a tenth of it) and may be the mode's best; both are
    /// kept, and the summary shows them.
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        GameMgr gameMgr = GameMgr.Instance;
        Player player = PlayerManager.Instance.player;
        int coins = gameMgr.score / 10;
        // After a revive the race goes on: only the coins not yet paid this race are added.
        PlayerManager.Instance.AddCoins(coins - paidCoins);
        paidCoins = coins;
        if (gameMgr.score > player.GetScore(gameMgr.type))
        {
            player.SetScore(gameMgr.type, gameMgr.score);
        }
        ViewComponent.UpdateOverInfo(gameMgr.score, coins, player.GetScore(gameMgr.type), gameMgr.distance, gameMgr.miss, gameMgr.highSpeed);
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.Rank:
                MenuViewPresenter.ShowRank();
                break;
            case ViewEvent.Achievement:
                MenuViewPresenter.ShowLevel();
                break;
            case ViewEvent.Rate:
                GameManager.RateGame();
                break;
            case ViewEvent.Share:
                GameManager.ShareOther();
                break;
            case ViewEvent.Game3:
                GameManager.OpenDownload(PopularizeViewPresenter.game3);
                break;
            case ViewEvent.FreeCoins:
                AdsManager.ShowRewardAds();
                break;
            case ViewEvent.Restart:
                GameMgr.Instance.StartGame();
                break;
        }
    }
}
