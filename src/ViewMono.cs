/*
 * Base class for UI panels. On Awake it scans ViewObject's children, including inactive ones, and
 * files each Button, Text and Image whose name starts with btn, txt or img into a dictionary keyed
 * by name. It then calls InitPanel, so subclasses can use those dictionaries. Each indexed
 * button's click goes to HandButton, and ShowPanel and HidePanel switch ViewObject on and off.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;
public class ViewMono : MonoBehaviour
{
    [HideInInspector]
    public GameState gameState;

    protected Dictionary<string, UnityEngine.UI.Button> ButtonDict = new Dictionary<string, UnityEngine.UI.Button>();
    protected Dictionary<string, UnityEngine.UI.Text> TextDict = new Dictionary<string, UnityEngine.UI.Text>();
    protected Dictionary<string, UnityEngine.UI.Image> ImgDict = new Dictionary<string, UnityEngine.UI.Image>();

    public const string BTN = "btn";
    public const string IMG = "img";
    public const string TXT = "txt";

    public delegate void ViewDelegate(ViewEvent ve, object o = null);


    /// <summary>
    /// The root that is scanned for controls and switched by ShowPanel and HidePanel; if it is
    /// unassigned, Awake throws NullReferenceException.
    /// </summary>
    [SerializeField]
    protected GameObject ViewObject;
    public ViewDelegate OnSendMessage;

    protected virtual void Awake()
    {
        InitButton();
        InitText();
        InitImg();
        InitPanel();
    }

    protected virtual void InitPanel()
    {

    }

    /// <summary>
    /// A duplicate name is logged as an error and TryAdd keeps the first button, but every
    /// duplicate still gets a click listener that reaches HandButton.
    /// </summary>
    protected virtual void InitButton()
    {
        UnityEngine.UI.Button[] bs = ViewObject.transform.GetComponentsInChildren<UnityEngine.UI.Button>(true);
        foreach (UnityEngine.UI.Button b in bs)
        {
            if (b.name.StartsWith(BTN))
            {
                if (ButtonDict.ContainsKey(b.name))
                {
                    Debug.Log(b.name);
                    Debug.LogError(" Button has key");
                }
                // The listener captures this button, so the callback passes the clicked button's
                // own GameObject.
                UnityEngine.UI.Button tempB = b;
                b.onClick.AddListener(() => { HandButton(tempB.gameObject); });
                ButtonDict.TryAdd(b.name, tempB);
            }
        }
    }

    protected virtual UnityEngine.UI.Button GetButton(string key)
    {
        if (ButtonDict.ContainsKey(key))
        {
            return ButtonDict[key];
        }
        return null;
    }

    protected virtual void InitText()
    {
        UnityEngine.UI.Text[] bs = ViewObject.transform.GetComponentsInChildren<UnityEngine.UI.Text>(true);
        foreach (UnityEngine.UI.Text b in bs)
        {
            if (b.name.StartsWith(TXT))
            {
                if (TextDict.ContainsKey(b.name))
                {
                    Debug.Log(b.name);
                    Debug.LogError(" TextDict has key:" + b.name);
                }
                TextDict.TryAdd(b.name, b);
            }
        }
    }

    protected virtual void InitImg()
    {
        UnityEngine.UI.Image[] bs = ViewObject.transform.GetComponentsInChildren<UnityEngine.UI.Image>(true);
        foreach (UnityEngine.UI.Image b in bs)
        {
            if (b.name.StartsWith(IMG))
            {
                if (ImgDict.ContainsKey(b.name))
                {
                    Debug.LogError(" ImgDict has key");
                }
                ImgDict.TryAdd(b.name, b);
            }
        }
    }

    /// <summary>
    /// Returns true when nothing subscribes to OnSendMessage and false otherwise; overrides that
    /// call it may ignore the result.
    /// </summary>
    protected virtual bool HandButton(GameObject btn)
    {
        if (OnSendMessage == null)
        {
            return true;
        }
        return false;
    }

    protected virtual void SetButtonInteractable(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].interactable = flag;
        }
    }

    protected virtual void SetButtonActive(string key, bool flag)
    {
        if (ButtonDict.ContainsKey(key))
        {
            ButtonDict[key].gameObject.SetActive(flag);
        }
    }

    protected virtual void SetImageState(string key, bool flag)
    {
        if (ImgDict.ContainsKey(key))
        {
            ImgDict[key].gameObject.SetActive(flag);
        }
    }

    /// <summary>
    /// A gameState of NONE leaves the global state unchanged; any other value, such as the Shop
    /// state ShopView sets in Awake, replaces the global state when the panel is shown.
    /// </summary>
    public virtual void ShowPanel()
    {
        if (gameState != GameState.NONE)
        {
            GameMgr.Instance.GameState = gameState;
        }
        if (!ViewObject.activeSelf)
        {
            ViewObject.SetActive(true);
        }
    }

    public virtual void HidePanel()
    {
        if (ViewObject.activeSelf)
        {
            ViewObject.SetActive(false);
        }
    }
}
