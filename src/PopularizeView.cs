/*
 * Runs a promotion panel. It adds its presenter, hides the child `btnGame3` at start, and on click
 * either closes itself or sends `Game3`. Every click plays the "click" sound and is reported as
 * handled; the base handler is never consulted.
 */
using UnityEngine;


public class PopularizeView : ViewMono
{
   
    protected override void Awake()
    {
        base.Awake();
        base.gameObject.AddComponent<PopularizeViewPresenter>();
       GameObject go= gameObject.transform.Find("btnGame3").gameObject;
        go.active = false;

    }

    protected override bool HandButton(GameObject btn)
    {
        var go = btn.name;
        switch (go)
        {
            case "btnClose":
                HidePanel();
                break;
            case "btnGame3":
                OnSendMessage(ViewEvent.Game3);
                break;
        }
        SoundManager.Instance.PlayAudio("click");
        return true;
    }


}
