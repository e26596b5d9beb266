/*
 * Runs the pause panel. `Awake` wires both dropdowns so that each selection is forwarded as a
 * `ControlChange` or `CameraChange` event with the chosen index, then attaches
 * `PauseViewPresenter`. Clicks either open and close the quit, restart and settings sub-dialogs
 * locally, or send events. Confirming quit sends `LoadScene` with true, and confirming restart
 * sends it with false. `ShowPanel` re-syncs the remove-ads button with the player flag.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseView:ViewMono
{
    public Dropdown dropCamera;
    public Dropdown dropControl;



    protected override void Awake()
    {
        base.Awake();

        // Assigning a new `DropdownEvent` replaces the existing one, including any listeners set
        // in the Inspector, so only `DropCameraChange` and `DropControlChange` receive changes.
        Dropdown.DropdownEvent cameraEvent = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = cameraEvent;
        cameraEvent.AddListener(DropCameraChange);
        Dropdown.DropdownEvent controlEvent = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = controlEvent;
        controlEvent.AddListener(DropControlChange);

        // The presenter is attached after both dropdowns are wired.
        base.gameObject.AddComponent<PauseViewPresenter>();

    }

    protected override bool HandButton(GameObject btn)
    {
        Debug.Log("====> PauseView.HandButton===" + this.name);
        if (base.HandButton(btn))
            return true;
        var go = btn.name;
        // The "No" and close buttons just deactivate their sub-dialog image without sending any
        // event.
        if (go == "btnNoQuit")
        {
            BtnNoQuit();
        }

        else if (go == "btnRank")
        {
            OnSendMessage(ViewEvent.Rank);
        }
        else if (go == "btnYesQuit")
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            // The quit confirmation makes the Java call with "native" and 7 before sending
            // `LoadScene` with true.
            jc.CallStatic("showKds", "native", 7);

            OnSendMessage(ViewEvent.LoadScene,true);
        }
        else if (go == "btnShowSet")
        {
            ShowSet();
        }
        else if (go == "btnCloseSet")
        {
            BtnCloseSet();
        }
        else if (go == "btnYesRestart")
        {
            // This explicit return gives the same result as the shared return at the end.
            OnSendMessage(ViewEvent.LoadScene, false);
            return true;
        }
        else if (go == "btnLevel")
        {
            OnSendMessage(ViewEvent.Level);
        }
        else if (go == "btnSound")
        {
            OnSendMessage(ViewEvent.Sound);
        }
        else if (go == "btnShowQuit")
        {
            // Opens the quit prompt; btnYesQuit quits.
            ShowQuit();
            // The same Java call with "native" and 7 is made on `btnYesQuit` and `btnResume` too.
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("showKds", "native", 7);
        }
        else if (go == "btnResume")
        {
            OnSendMessage(ViewEvent.Resume);
            AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
            jc.CallStatic("showKds", "native", 7);
        }
        else if (go == "btnNoRestart")
        {
            BtnNoRestart();
        }
        else if (btn.name == "btnShowRestart")
        {
            ShowRestart();
        }
        else if (go == "btnRemoveAds")
        {
            GameManager.OpenPay("removead", RemoveAds, false);
        }
        else if (btn.name == "btnMirrors")
        {
            OnSendMessage(ViewEvent.Mirrors);
        }
        else if(go=="btnTG")
        {
            OnSendMessage(ViewEvent.Game1);
        }
       
        return true;
    }

    public void RemoveAds()
    {
        AdsManager.SetRemoveAds(true);
        PlayerManager.Instance.player.Removeads = true;
        ViewPresenterMono<TipViewPresenter, TipView>.Instance.UpdateTipMessage("Remove Ads Success!");
        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);
    }

    /// <summary>
    /// `i` is the zero-based index of the option selected in the control dropdown, forwarded
    /// unchanged.
    /// </summary>
    public void DropControlChange(int i)
    {
        OnSendMessage(ViewEvent.ControlChange, i);
    }
    public void DropCameraChange(int i)
    {
        OnSendMessage(ViewEvent.CameraChange, i);
    }

    public void UpdateMirrors(string str)
    {
        TextDict["txtMirrors"].text = str;
    }
    public void UpdateSound(string str)
    {
        TextDict["txtSound"].text = str;
    }
    public void ShowQuit()
    {
        ImgDict["imgQuit"].gameObject.SetActive(true);
    }
    public void ShowRestart()
    {
        ImgDict["imgRestart"].gameObject.SetActive(true);
    }
    public void ShowSet()
    {
        ImgDict["imgSet"].gameObject.SetActive(true);
    }
    public void BtnNoQuit()
    {
        ImgDict["imgQuit"].gameObject.SetActive(false);
    }
    public void BtnNoRestart()
    {
        ImgDict["imgRestart"].gameObject.SetActive(false);
    }
    public void BtnCloseSet()
    {
        ImgDict["imgSet"].gameObject.SetActive(false);
    }
    public void UpdatePauseInfo(int score, float dis, int miss, float high)
    {
        TextDict["txtScore"].text = score.ToString();
        // Uses the current culture's decimal separator, so 12.34 shows as "12.3KM" and 4 shows as
        // "4.0SEC".
        TextDict["txtDistance"].text = dis.ToString("0.0") + "KM";
        TextDict["txtMiss"].text = miss.ToString();
        TextDict["txtHightSpeed"].text = high.ToString("0.0") + "SEC";
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        ButtonDict["btnRemoveAds"].gameObject.SetActive(!PlayerManager.Instance.player.Removeads);
        
    }


    /// <summary>
    /// Only the exact string "restart" reloads with `LoadScene` false; anything else is ignored.
    /// </summary>
    public void ZjzRestart(string re)
    {
        if (re.Equals("restart"))
        {
            OnSendMessage(ViewEvent.LoadScene, false);
          
        }
    }
}
