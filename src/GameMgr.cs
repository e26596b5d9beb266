using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One for the whole run, kept across scene loads: the game's state, the chosen map and mode, the
/// Android back key in the garage, and the race, which it runs each frame.
/// </summary>
public class GameMgr : MonoBehaviour
{
    public static GameMgr Instance;

    public GameState GameState;
    public bool menuBack;
    public bool isShowSign;

    public int map;
    public int type;

    // The controls, held while pressed.
    public bool throttle, brake, full, left, right;

    // The race's values; speed in km/h, distance in km.
    public float speed, distance, time, fuel, highSpeed;
    public float fullValue = MaxFull;
    public int gear, score, miss;

    public const float MaxFull = 10f;
    public const float HighSpeed = 100f;

    GameObject car;
    static Vector3[] cameraOffsets = { new Vector3(0, 2, -6), new Vector3(0, 4, -10), new Vector3(0, 12, -2) };

    void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // Back in the garage, the menu shows.
            Instance.menuBack = false;
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        GameImp gameImp = new GameImp();
        gameImp.SetInterface(gameImp);
        GameManager.GameStart();
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Back();
            }
        }
        else if (GameState == GameState.GAME)
        {
            Race(Time.deltaTime);
        }
    }

    void Back()
    {
        if (menuBack)
        {
            ViewPresenterMono<MapViewPresenter, MapView>.Instance.HidePanel();
            ViewPresenterMono<CarsViewPresenter, CarsView>.Instance.HidePanel();
            ViewPresenterMono<MenuViewPresenter, MenuView>.Instance.ShowPanel();
        }
        else
        {
            ViewPresenterMono<ShareViewPresenter, ShareView>.Instance.ShowPanel();
        }
    }

    /// <summary>
    /// Loads the race scene of the chosen map; the race begins when its scene has started.
    /// </summary>
    public void StartGame()
    {
        GameManager.LoadGame(() =>
        {
            Time.timeScale = 1;
            SceneManager.LoadScene(1 + map);
        });
    }

    /// <summary>
    /// Puts the current car in the race scene and resets the race's values.
    /// </summary>
    public void InitRace()
    {
        Car c = CarManager.Instance.currentCar;
        car = Instantiate(GameContext.gameContext.prefabs[c.id]);
        throttle = brake = full = left = right = false;
        speed = distance = time = highSpeed = 0;
        gear = score = miss = 0;
        fuel = c.Fuel;
        fullValue = MaxFull;
        FindObjectOfType<RealtimeReflection>().enabled = PlayerManager.Instance.player.Mirrors;
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.ShowPanel();
        ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance.ShowPanel();
        Time.timeScale = 1;
        GameState = GameState.GAME;
    }

    /// <summary>
    /// After a reward on the game-over screen: the tank is refilled and the race goes on.
    /// </summary>
    public void CotinueGame()
    {
        fuel = CarManager.Instance.currentCar.Fuel;
        Time.timeScale = 1;
        GameState = GameState.GAME;
    }

    void Race(float dt)
    {
        Car c = CarManager.Instance.currentCar;
        float maxSpeed = c.MaxSpeed;
        bool nitro = full && fullValue > 0;
        if (nitro)
        {
            // Nitro: past MaxSpeed while its bar lasts.
            fullValue = Mathf.Max(0, fullValue - 2 * dt);
            maxSpeed *= 1.3f;
            speed += c.Acc * 10 * dt;
        }
        else
        {
            if (!full)
            {
                fullValue = Mathf.Min(MaxFull, fullValue + 0.5f * dt);
            }
            if (throttle)
            {
                speed += c.Acc * 5 * dt;
            }
        }
        if (brake)
        {
            speed -= c.Brake * 5 * dt;
        }
        else if (!throttle && !nitro)
        {
            speed -= 5 * dt;
        }
        speed = Mathf.Clamp(speed, 0, maxSpeed);

        gear = Mathf.Min(5, (int)(speed / 40));
        float km = speed * dt / 3600;
        distance += km;
        time += dt;
        score = (int)(distance * 100);
        fuel -= km;
        bool high = speed > HighSpeed;
        if (high)
        {
            highSpeed += dt;
        }

        float x = car.transform.localPosition.x + ((right ? 1 : 0) - (left ? 1 : 0)) * 5 * dt;
        car.transform.localPosition = new Vector3(Mathf.Clamp(x, -4, 4), 0, distance * 1000);
        Camera.main.transform.position = car.transform.position + cameraOffsets[PlayerManager.Instance.player.Camera];

        GameInfoViewPresenter info = ViewPresenterMono<GameInfoViewPresenter, GameInfoView>.Instance;
        info.UpdateCurrentSpeed(speed);
        info.UpdateGear(gear);
        info.UpdateDistance(distance);
        info.UpdateTime((int)time);
        info.UpdateScore(score);
        info.UpdateHighSpeed(highSpeed);
        info.ShowOrHideHighSpeed(high);
        ViewPresenterMono<GameViewPresenter, GameView>.Instance.UpdateImgFull(fullValue);

        if (fuel <= 0)
        {
            fuel = 0;
            GameState = GameState.OVER;
            GameManager.GameOver(() => ViewPresenterMono<OverViewPresenter, OverView>.Instance.ShowPanel());
        }
    }
}
