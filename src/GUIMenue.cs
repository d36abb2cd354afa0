using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the menus. Showing one menu hides the others through the "DisableMenus" message, and
/// a visible menu runs the hotkey callbacks of the keys that go down.
/// </summary>
public class GUIMenue : MonoBehaviour
{
    public bool Visible;

    /// <summary>
    /// Key name, as Input.GetKeyDown takes it, to the callback it runs.
    /// </summary>
    protected Dictionary<string, Callback> _hotkeys = new Dictionary<string, Callback>();

    protected int _fourthOfScreenWidth;
    protected int _fourthOfScreenHeight;

    protected void OnEnable()
    {
        Messenger.AddListener("DisableMenus", HideMenue);
    }

    protected void OnDisable()
    {
        Messenger.RemoveListener("DisableMenus", HideMenue);
    }

    public virtual void ShowMenue()
    {
        Messenger.Broadcast("DisableMenus");
        Visible = true;
    }

    public void HideMenue()
    {
        Visible = false;
    }

    private void Update()
    {
        if (!Visible)
        {
            return;
        }

        foreach (KeyValuePair<string, Callback> hotkey in _hotkeys)
        {
            if (Input.GetKeyDown(hotkey.Key))
            {
                hotkey.Value();
            }
        }
    }
}
