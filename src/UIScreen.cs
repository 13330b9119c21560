using System;
using UnityEngine;

public enum UIScreenType
{
    MainMenu,
    LevelSelection,
    GunSelection,
    Setting
}

/// <summary>
/// A screen under the UI root. Showing and hiding switch its CanvasGroup only, so the object stays
/// active and FindObjectOfType still finds its components.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class UIScreen : MonoBehaviour
{
    public UIScreenType screenID;
    public bool isVisible;
    private void Awake()
    {
        SetVisible(isVisible);
    }
    public void Show(Action onShown)
    {
        SetVisible(true);
        if (onShown != null)
        {
            onShown.Invoke();
        }
    }
    public void Hide(Action onHidden)
    {
        SetVisible(false);
        if (onHidden != null)
        {
            onHidden.Invoke();
        }
    }
    private void SetVisible(bool val)
    {
        isVisible = val;
        CanvasGroup group = GetComponent<CanvasGroup>();
        group.alpha = val ? 1 : 0;
        group.interactable = val;
        group.blocksRaycasts = val;
    }
}
