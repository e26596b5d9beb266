/*
 * Drives the map and vehicle-type selection panel. In `HandButton`, each click is matched by its
 * GameObject name and turned into a `ViewEvent` sent through `OnSendMessage`; the map or type
 * index goes along as the payload. A `MapViewPresenter` is attached in `Awake`. Other code calls
 * the public `Update*` and `Set*Pos` methods to refresh labels and to move highlight images onto
 * the chosen button. Showing the panel hides `carContatiner`, and hiding the panel brings it back.
 * `ShowImgType` and `ShowImgScene` switch between the two sub-pages.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapView : ViewMono
{
    /// <summary>
    /// Hidden by `ShowPanel` and re-shown by `HidePanel`, so it must be assigned in the Inspector
    /// before the panel is toggled.
    /// </summary>
    public GameObject carContatiner;

    /// <summary>
    /// The name constants are compared with the clicked GameObject's name, so a button renamed in
    /// the scene stops matching its branch. The `btnMap`, `btnType` and `btnLocked` prefixes are
    /// also rebuilt from indices in the methods below.
    /// </summary>
    public const string btnMap0 = "btnMap0";

    public const string btnMap1 = "btnMap1";

    public const string btnType0 = "btnType0";

    public const string btnType1 = "btnType1";

    public const string btnType2 = "btnType2";

    public const string btnType3 = "btnType3";

    public const string btnPlay = "btnPlay";

    public const string btnNext = "btnNext";

    public const string btnBack = "btnBack";

    public const string btnBack1 = "btnBack1";

    public const string btnLocked0 = "btnLocked0";

    public const string btnLocked1 = "btnLocked1";

    public const string btnGetFree = "btnGetFree";

    public const string btnGetFreeCoins = "btnGetFreeCoins";

    protected override void Awake()
    {
        base.Awake();
        // The presenter is added at runtime, so each `MapView` instance gets its own.
        base.gameObject.AddComponent< MapViewPresenter>();
    }
    public override void ShowPanel()
    {
        base.ShowPanel();
        carContatiner.SetActive(false);
    }

    public override void HidePanel()
    {
        base.HidePanel();
        carContatiner.SetActive(true);
    }

    protected override bool HandButton(GameObject btn)
    {
        Debug.Log("====> MapView.HandButton");
       // If the base handler claims the button, none of the map-specific branches run.
       if( base.HandButton(btn))
            return true;

        var go = btn.name;

        // `btnBack1` stays inside this view and only flips back to the scene page, while `btnBack`
        // sends a `Back` event.
        if (go == btnBack1)
        {
            ShowImgScene();
           return true;
        }
        if (go == btnPlay)
        {
            OnSendMessage(ViewEvent.LoadScene, null);
            return true;
        }
        if (go == btnBack)
        {
            OnSendMessage(ViewEvent.Back,null);
            return true;
        }
        if (go == btnNext)
        {
            OnSendMessage(ViewEvent.Next, null);
            return true;
        }
        // Each lock button sends `Locked` with its own index, 0 or 1, as payload.
        if (go == btnLocked0)
        {
            OnSendMessage(ViewEvent.Locked,0);
            return true;
        }
        if (go == btnLocked1)
        {
            OnSendMessage(ViewEvent.Locked, 1);
            return true;
        }
        // The selection event is sent before the Java call, and any exception from that call is
        // caught, so the map choice is reported either way.
        if (go == btnMap0)
        {
            OnSendMessage(ViewEvent.SelectedMap,0);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        if (go == btnMap1)
        {
            OnSendMessage(ViewEvent.SelectedMap, 1);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        if (go == btnGetFree)
        {
            OnSendMessage(ViewEvent.FreeCoins, null);
            return true;
        }
       
        // The type buttons follow the map-button pattern: they send `SelectedType` with the index,
        // then make the same Java call. The check order doesn't matter because the names are
        // distinct.
        if (go == btnType2)
        {
            OnSendMessage(ViewEvent.SelectedType, 2);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        if (go == btnType3)
        {
            OnSendMessage(ViewEvent.SelectedType, 3);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        if (go == btnType0)
        {
            OnSendMessage(ViewEvent.SelectedType, 0);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        if (go == btnType1)
        {
            OnSendMessage(ViewEvent.SelectedType, 1);
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.kdivs.KdTool");
                jc.CallStatic("showKds", "interstitial", 9);
            }
            catch
            {
            }
            return true;
        }
        
        // Any name matched by no branch above is still reported as handled.
        return true;
    }

    /// <summary>
    /// Moves `imgMapbg` to the world position of the button `btnMap`+`i`. For example, `i`=1 uses
    /// `btnMap1`. `i` must be 0 or 1 to match a declared map button.
    /// </summary>
    public void SetMapBgPos(int i)
    {
        ImgDict["imgMapbg"].rectTransform.position = ButtonDict["btnMap" + i].GetComponent<RectTransform>().position;

    }
    /// <summary>
    /// Same as `SetMapBgPos`, but moves `imgMapbg2` onto `btnType`+`i`, where `i` ranges from 0 to
    /// 3.
    /// </summary>
    public void SetMapBg2Pos(int i)
    {
        ImgDict["imgMapbg2"].rectTransform.position = ButtonDict["btnType" + i].GetComponent<RectTransform>().position;
 
    }
    public void UpdatePlayCoins(int coins)
    {
        TextDict["txtPlayerCoin"].text = coins.ToString();
    }

    /// <summary>
    /// Passing true shows the lock button `btnLocked`+`id`; false hides it.
    /// </summary>
    public void UpdateImgLocked(int id, bool b)
    {
        ButtonDict["btnLocked"+id].gameObject.SetActive(b);
    }
    public void UpdateTextPrice(int id,int price)
    {
        TextDict["txtMapPrice"+id].text = price.ToString();
    }

    public void UpdateTextScore(int id, int score)
    {
        TextDict["txtTypeScore" + id].text = score.ToString();
    }

    /// <summary>
    /// `ShowImgType` and `ShowImgScene` together keep exactly one of `imgType` and `imgScene`
    /// active.
    /// </summary>
    public void ShowImgType()
    {
        ImgDict["imgType"].gameObject.SetActive(true);
        ImgDict["imgScene"].gameObject.SetActive(false);
    }
    public void ShowImgScene()
    {
        ImgDict["imgScene"].gameObject.SetActive(true);
        ImgDict["imgType"].gameObject.SetActive(false);
    }
}
