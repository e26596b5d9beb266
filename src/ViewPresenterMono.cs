using UnityEngine;

/// <summary>
/// Base of the presenters: sits on the same object as its view, takes the view's events and shows or
/// hides its panel. The last one awoken is reachable through Instance.
/// </summary>
public class ViewPresenterMono<TPresenter, TView> : MonoBehaviour
    where TPresenter : ViewPresenterMono<TPresenter, TView>
    where TView : ViewMono
{
    public static TPresenter Instance;

    protected TView ViewComponent;

    protected virtual void Awake()
    {
        Instance = (TPresenter)this;
        ViewComponent = GetComponent<TView>();
        ViewComponent.OnSendMessage += Execute;
        InitPanel();
    }

    protected virtual void InitPanel()
    {

    }

    public virtual void ShowPanel()
    {
        ViewComponent.ShowPanel();
    }

    public virtual void HidePanel()
    {
        ViewComponent.HidePanel();
    }

    protected virtual void Execute(ViewEvent ve, object o)
    {

    }
}
