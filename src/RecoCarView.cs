/*
 * Offers one randomly chosen locked car. `ShowPanel` saves the current `GameMgr` state, picks a
 * locked index via `ShowRandowCar`, and stays hidden when there is none. The button layout depends
 * on whether scene build index 0 is active. Unlocking goes through `GetCoins` with the car's
 * price. A reward ad routes to `Reward`, which marks the car for a trial instead of unlocking it.
 * In scene 0, both unlocking and `Reward` return to the car selection panel; in other scenes they
 * start the game. `OverView` reaches this panel through the static `Instance` set in `Awake`.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;


public class RecoCarView : ViewMono
{
    /// <summary>
    /// Index into `CarManager.cars` chosen by the last `ShowPanel` call, or -1 when no locked car
    /// existed.
    /// </summary>
    [HideInInspector]
    public int car = -1;
    /// <summary>
    /// Id of the last unlocked current car, stored by `Reward` before a trial car replaces it.
    /// </summary>
    public static int preCar;
    public static RecoCarView Instance;
    /// <summary>
    /// The game state captured when the panel opens; `btnClose` restores it, and `HidePanel` checks
    /// it.
    /// </summary>
    private GameState preState;
    private void Awake()
    {
        gameState = GameState.RecoCar;
        base.Awake();
        Instance = this;
    }
    protected override bool HandButton(GameObject btn)
    {
        Debug.Log(btn.gameObject.name);
        // The base result is ignored here, so the switch below runs for every click.
        base.HandButton(btn);
        var go = btn.gameObject.name;
        switch (go)
        {
            case "btnClose":
                HidePanel();
                GameMgr.Instance.GameState = preState;
                break;
            case "btnUnlock":
                // If `GetCoins` returns true for the car's price, the unlock path runs. Otherwise
                // a tip is shown and shop tab 0 opens.
                if (PlayerManager.Instance.GetCoins(CarManager.Instance.cars[car].price))
                {
                    
                    
                    // In scene 0 the unlocked car becomes current and the car selection panel is
                    // refreshed and shown. In any other scene the game starts at once with that
                    // car.
                    if (SceneManager.GetActiveScene().buildIndex == 0)
                    {
                        HidePanel();
                        CarManager.Instance.cars[car].Locked = false;
                        CarManager.Instance.currentCar = CarManager.Instance.cars[car];
                        CarsView.Instance.UpdateInfo(CarManager.Instance.currentCar);
                        ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
                    ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("解锁车辆成功!");
                }
                else
                {
                        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("解锁车辆成功!");
                        CarManager.Instance.cars[car].Locked = false;
                    CarManager.Instance.currentCar = CarManager.Instance.cars[car];
                    AdsManager.HideBanner();
                    GameMgr.Instance.StartGame();

                }

                }else
                {
                    ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("钻石不足");
                    ShopView.Instance.ShowPanel(0);
                }
                break;
            case "btnWatch":
                AdsManager.ShowRewardAds(Reward,-1);
                break;
            // Starts the game without changing the current car.
            case "btnNext":
                AdsManager.HideBanner();
                GameMgr.Instance.StartGame();
                break;
        }
        return true;
    }



    private void ShowCar(int index)
    {
        // Shows only `imgCar`+`index` among `imgCar1` to `imgCar5`. For example, `index` 3 shows
        // `imgCar3` alone, and an `index` outside 1 to 5 hides all five. The price comes from
        // `cars[index]`.
        ImgDict["imgCar" + 1].gameObject.SetActive(index == 1);
        ImgDict["imgCar" + 2].gameObject.SetActive(index == 2);
        ImgDict["imgCar" + 3].gameObject.SetActive(index == 3);
        ImgDict["imgCar" + 4].gameObject.SetActive(index == 4);
        ImgDict["imgCar" + 5].gameObject.SetActive(index == 5);
        
        TextDict["txtPrice"].text = "" + CarManager.Instance.cars[index].price;
    }
    public override void ShowPanel()
    {

        // The state is captured before the early return below, so it is updated even when no panel
        // appears.
        preState = GameMgr.Instance.GameState;
        car = ShowRandowCar();
        Debug.Log("car:"+car);
        if (car == -1)
        {
           
            return;
        }
        
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
          // `CarPos` is hidden while this panel covers the car selection screen. `HidePanel`
          // brings it back only when the saved state was `CARSSELECT`.
          CarsView.Instance.CarPos.gameObject.SetActive(false);
         
        }
        base.ShowPanel();

        ShowCar(car);
        // In scene 0 only Close is offered; in other scenes Next and Watch are offered instead.
        ButtonDict["btnNext"].gameObject.SetActive(SceneManager.GetActiveScene().buildIndex != 0);
        ButtonDict["btnClose"].gameObject.SetActive(SceneManager.GetActiveScene().buildIndex == 0);
        ButtonDict["btnWatch"].gameObject.SetActive(SceneManager.GetActiveScene().buildIndex != 0);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        if (SceneManager.GetActiveScene().buildIndex == 0 && preState == GameState.CARSSELECT)
        {
            CarsView.Instance.CarPos.gameObject.SetActive(true);
        }
    }



    /// <summary>
    /// Reused buffer of locked car indices, cleared on every `ShowRandowCar` call.
    /// </summary>
    ArrayList al = new ArrayList();

    public int ShowRandowCar()
    {
        al.Clear();
        for (int i = 0; i < CarManager.Instance.cars.Count; i++)
        {
            if (CarManager.Instance.cars[i].Locked)
                al.Add(i);
        }

        int car = -1;
        if (al.Count > 0)
        {
            // `Random.Range` with ints excludes its upper bound. With locked indices {1, 4}, it
            // draws 0 or 1, so the result is car 1 or car 4.
            car = (int)al[Random.Range(0, al.Count)];
        }

        return car;
    }



    public void Reward()
    {
        // The current car's id is saved only when that car is unlocked, so a car that is itself
        // locked is not recorded as `preCar`.
        if (!CarManager.Instance.currentCar.Locked)
        {
            preCar = CarManager.Instance.currentCar.id;
        }
        // This mirrors the unlock paths, but sets `isTry` instead of clearing `Locked`.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            HidePanel();
            CarManager.Instance.cars[car].isTry = true;
            CarManager.Instance.currentCar = CarManager.Instance.cars[car];
            CarsView.Instance.UpdateInfo(CarManager.Instance.currentCar);
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.ShowPanel();
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("试用一次成功!");
        }
        else
        {
            ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("试用一次成功!");
            CarManager.Instance.cars[car].isTry = true;
            CarManager.Instance.currentCar = CarManager.Instance.cars[car];
            AdsManager.HideBanner();
            GameMgr.Instance.StartGame();
        }
    }


}
