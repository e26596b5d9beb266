using System.Collections;
using UnityEngine;

public class TipViewPresenter : ViewPresenterMono<TipViewPresenter, TipView>
{
    /// <summary>
    /// Shows the message and hides it again about two seconds later, in real time, so that a tip
    /// shown while time stands still goes away too.
    /// </summary>
    public void UpdateTipMessage(string message)
    {
        ShowPanel();
        ViewComponent.UpdateTipMess(message);
        StopAllCoroutines();
        StartCoroutine(HideTip());
    }

    IEnumerator HideTip()
    {
        float hideTime = Time.realtimeSinceStartup + 2f;
        while (Time.realtimeSinceStartup < hideTime)
        {
            yield return null;
        }
        HidePanel();
    }
}
