/// <summary>
/// A second set of screen states: menu, gameplay, pause, game over and MORE.
/// </summary>
public enum GameStateLc
{
    MENU,
    GAMEPLAY,
    PAUSE,
    GAMEOVER,
    MORE
}
