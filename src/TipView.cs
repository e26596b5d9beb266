/*
 * Shows one tip message in its txtMessage text and attaches a TipViewPresenter after the base
 * Awake has indexed the controls.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityStandardAssets.ImageEffects;
public class TipView : ViewMono
{
    public const string txtMessage = "txtMessage";
    protected override void Awake()
    {
        base.Awake();
        gameObject.AddComponent<TipViewPresenter>();
    }

    public void UpdateTipMess(string message)
    {
        TextDict[txtMessage].text = message;
    }
}
