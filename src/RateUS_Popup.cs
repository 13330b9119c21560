/*
 * Shows a two-button rating popup through the UIManager singleton. RATE opens the store page for
 * this app's identifier and then does what LATER does, which is to play the click sound and
 * dismiss the popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks for a rating through the UI root's popup.
/// </summary>
public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;
    private void Awake()
    {
        instance = this;
    }
    public void RateUS()
    {
        Singleton<UIManager>.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "RATE US", "Enjoying The Game? Please Rate Us!", new KeyValuePair<string, System.Action>("RATE", OnRate), new KeyValuePair<string, System.Action>("LATER", OnLater));
    }
    private void OnRate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
        OnLater();
    }
    private void OnLater()
    {
        GameConfiguration.PlayButtonSound();
        Singleton<UIManager>.Instance.DismissPopup();
    }
}
