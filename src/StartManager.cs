using UnityEngine;

/// <summary>
/// The start page; holds its tips popup.
/// </summary>
public class StartManager : MonoBehaviour
{
    public UITips ui_Tips;

    public void Close_Tips()
    {
        if (ui_Tips.gameObject.activeSelf)
        {
            ui_Tips.Pop_Disappear();
        }
    }
}
