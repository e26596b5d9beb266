/// <summary>
/// Names the stages of a race session; the pause screen switches between PAUSE and GAME.
/// </summary>
public enum GameState
{
    NONE,
    CARSSELECT,
    RecoCar,
    Shop,
    GAME,
    PAUSE,
    OVER
}
