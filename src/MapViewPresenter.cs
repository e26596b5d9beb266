/// <summary>
/// Runs the map and mode picker. Each show lists map prices, locks and the three modes' best
/// scores, and selections are stored in GameMgr for StartGame to use. Map 0 is always open, and
/// every other map opens with the single Map1 flag, bought with coins through BuyMap. Next moves on
/// to the mode picker only for an owned map.
/// </summary>
public class MapViewPresenter : ViewPresenterMono<MapViewPresenter, MapView>
{
    public override void ShowPanel()
    {
        base.ShowPanel();
        Player player = PlayerManager.Instance.player;
        UpdateCoins();
        for (int i = 0; i < GameData.map.Length; i++)
        {
            ViewComponent.UpdateTextPrice(i, GameData.map[i]);
            ViewComponent.UpdateImgLocked(i, !IsOwned(i));
        }
        for (int i = 0; i < 3; i++)
        {
            ViewComponent.UpdateTextScore(i, player.GetScore(i));
        }
    }

    public void ShowScene()
    {
        ViewComponent.ShowImgScene();
        ViewComponent.SetMapBgPos(GameMgr.Instance.map);
    }

    public void UpdateCoins()
    {
        ViewComponent.UpdatePlayCoins(PlayerManager.Instance.player.Coins);
    }

    static bool IsOwned(int map)
    {
        // One flag covers all maps past 0, so buying any one of them opens all of them.
        return map == 0 || PlayerManager.Instance.player.Map1;
    }

    protected override void Execute(ViewEvent ve, object o)
    {
        switch (ve)
        {
            case ViewEvent.SelectedMap:
                // o is the map index; the choice is kept even when the map is locked, and Next
                // checks ownership later.
                GameMgr.Instance.map = (int)o;
                ViewComponent.SetMapBgPos((int)o);
                break;
            case ViewEvent.SelectedType:
                GameMgr.Instance.type = (int)o;
                ViewComponent.SetMapBg2Pos((int)o);
                break;
            case ViewEvent.Next:
                if (IsOwned(GameMgr.Instance.map))
                {
                    ViewComponent.ShowImgType();
                    ViewComponent.SetMapBg2Pos(GameMgr.Instance.type);
                }
                else
                {
                    ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("未解锁");
                }
                break;
            case ViewEvent.Locked:
                BuyMap((int)o);
                break;
            case ViewEvent.LoadScene:
                GameMgr.Instance.StartGame();
                break;
            case ViewEvent.Back:
                HidePanel();
                break;
            case ViewEvent.FreeCoins:
                AdsManager.ShowRewardAds();
                break;
        }
    }

    void BuyMap(int i)
    {
        if (PlayerManager.Instance.GetCoins(GameData.map[i]))
        {
            PlayerManager.Instance.player.Map1 = true;
            // Showing the panel again redraws coins and locks after the purchase, and the garage's
            // coin text is refreshed too.
            ShowPanel();
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("解锁成功");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("钻石不足");
            // With too few coins GetCoins spends nothing; the shop panel is then opened with 0.
            ShopView.Instance.ShowPanel(0);
        }
    }
}
