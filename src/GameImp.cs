/// <summary>
/// Receives results that come back from ads and purchases. Reward runs and then clears a pending
/// GameInterface.rewardAction. With no action pending, it grants 2000 coins in the Garage scene, or
/// resumes play in any other scene. Pay does the same with payAction, and Payed simply routes to
/// Pay. Owned applies permanent items, and the string constants are the item ids that
/// GameManager.OpenPay compares against.
/// </summary>
public class GameImp : GameInterface
{
    public const string removead = "removead";
    public const string d100 = "d100";
    public const string d210 = "d210";
    public const string d340 = "d340";
    public const string d600 = "d600";
    public const string d950 = "d950";
    public const string d2000 = "d2000";
    public const string d3500 = "d3500";
    public const string d7500 = "d7500";
    public const string giftUnlockAll = "giftunlockall";
    public override void Reward(string rewardItem)
    {
        if (rewardAction != null)
        {
            rewardAction();
            // The action is cleared after it runs, so a repeated reward callback finds it null and
            // takes the default branch instead of running it again.
            rewardAction = null;
        }
        else
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Garage")
            {
                PlayerManager.Instance.player.Coins += 2000;
                //show Tip
                ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("获得 " + 2000 + " 钻石.");
                // Both coin displays are refreshed after Coins changes, so the garage views show
                // the new total.
                ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.UpdateCoin();
                ViewPresenterMono<MapViewPresenter, MapView>.Instance.UpdateCoins();
            }
            else
            {
                AdsManager.HideBanner();
                ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPanel();
                ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel();
                ViewPresenterMono<OverViewPresenter, OverView>.Instance.HidePanel();
                // The game-over panel is hidden and the gameplay panels are shown again before
                // play continues.
                GameMgr.Instance.CotinueGame();
            }
        }
    }

    public override void Payed(string payItem)
    {
        Pay(payItem);
    }

    public override void Pay(string payItem)
    {
        if (payAction != null)
        {
            payAction();
            payAction = null;
        }
    }
    public override void Owned(string ownedItem)
    {
        if (ownedItem == removead)
        {
            AdsManager.SetRemoveAds(true);
            // The ad-removal flag is always passed to AdsManager, but it is only stored on the
            // player if PlayerManager is loaded.
            if (PlayerManager.Instance != null)
            {
                PlayerManager.Instance.player.Removeads = true;
            }
        }
        else if (ownedItem == giftUnlockAll)
        {
            if (CarManager.Instance != null)
            {
                // Unlocks every car in the list; if no CarManager exists, the unlock is skipped
                // while the gift flag below can still be set.
                for (int i = 0; i < CarManager.Instance.cars.Count; i++)
                {
                    CarManager.Instance.cars[i].Locked = false;
                }
            }
            if (PlayerManager.Instance != null)
            {
                PlayerManager.Instance.player.IsGetedGift = true;
            }
        }
    }
}
