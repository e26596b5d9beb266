/*
 * Runs the settings panel. `Awake` replaces both dropdown events so each selection is forwarded as
 * a `CameraChange` or `ControlChange` event with its index, then attaches `SetViewPresenter`. The
 * Sound and Mirrors buttons send events. The presenter side writes labels back through
 * `UpdateSound` and `UpdateMirrors`. The close button and `ShowSetWindow` toggle the whole view
 * object.
 */
using UnityEngine;
using UnityEngine.UI;


public class SetView : ViewMono
{
    public Dropdown dropCamera;
    public Dropdown dropControl;

    public const string btnSound = "btnSound";
    public const string btnMirrors = "btnMirrors";
    public const string btnClose = "btnClose";

    public const string txtSound = "txtSound";
    public const string txtMirrors = "txtMirrors";
    public const string imgSet = "imgSet";

    

    public const string off = "off";
    public const string on = "on";

    protected override void Awake()
    {
        base.Awake();

        // Replacing each event drops Inspector-set listeners, leaving only the handlers added
        // here.
        Dropdown.DropdownEvent cameraEvent = new Dropdown.DropdownEvent();
        dropCamera.onValueChanged = cameraEvent;
        cameraEvent.AddListener(DropCameraChange);
        Dropdown.DropdownEvent controlEvent = new Dropdown.DropdownEvent();
        dropControl.onValueChanged = controlEvent;
        controlEvent.AddListener(DropControlChange);

        base.gameObject.AddComponent<SetViewPresenter>();

    }

    protected override bool HandButton(GameObject btn)
    {
        if (base.HandButton(btn))
            return true;
        switch (btn.name)
        {
        
            case btnSound:
                OnSendMessage(ViewEvent.Sound);
                break;
            case btnMirrors:
                OnSendMessage(ViewEvent.Mirrors);
                break;
            // Close deactivates the view object directly instead of calling `HidePanel`.
            case btnClose:
                ViewObject.SetActive(false);
                break;
            
        }


        return true;
    }

    public void DropControlChange(int i)
    {
        OnSendMessage(ViewEvent.ControlChange, i);
    }
    public void DropCameraChange(int i)
    {
        OnSendMessage(ViewEvent.CameraChange, i);
    }

    public void UpdateSound(string str)
    {
        TextDict[txtSound].text = str;
    }
    public void UpdateMirrors(string str)
    {
        TextDict[txtMirrors].text = str;
    }
    /// <summary>
    /// Both the view object and the `imgSet` child are activated, since closing only turns off the
    /// view object.
    /// </summary>
    public void ShowSetWindow()
    {
        ViewObject.SetActive(true);
        ImgDict[imgSet].gameObject.SetActive(true);
    }
}
