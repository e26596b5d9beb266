public class PopularizeViewPresenter : ViewPresenterMono<PopularizeViewPresenter, PopularizeView>
{
    // The game that the garage's Game3 opens too.
    public const string game3 = "com.city.real.drift.racing.driving.iracing";

    protected override void Execute(ViewEvent ve, object o)
    {
        if (ve == ViewEvent.Game3)
        {
            GameManager.OpenDownload(game3);
        }
    }
}
