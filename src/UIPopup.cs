using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum UIPopupType
{
    TwoButtonPopup
}

/// <summary>
/// The UI root's popup: a title, a description and buttons, each with its label and action.
/// </summary>
public class UIPopup : MonoBehaviour
{
    [SerializeField] private Text txt_Title;
    [SerializeField] private Text txt_Description;
    [SerializeField] private Button[] buttons;
    public void Show(UIPopupType type, string title, string description, KeyValuePair<string, Action>[] buttonparams)
    {
        // Shown first: the labels are found among active children only.
        GameConfiguration.SetGameObjectStatus(gameObject, true);
        txt_Title.text = title;
        txt_Description.text = description;
        for (int i = 0; i < buttonparams.Length; i++)
        {
            Action action = buttonparams[i].Value;
            buttons[i].GetComponentInChildren<Text>().text = buttonparams[i].Key;
            buttons[i].onClick.RemoveAllListeners();
            buttons[i].onClick.AddListener(() => { action.Invoke(); });
        }
    }
    public void Dismiss()
    {
        GameConfiguration.SetGameObjectStatus(gameObject, false);
    }
}
