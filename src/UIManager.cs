/*
 * Screen navigator. Init runs from Start: it maps each UIScreenType to a child UIScreen and keeps
 * the first child UIPopup. GoToScreen and GoBack hide the active screen and show the next one in
 * the hide callback, keeping a stack of earlier screens. Calls made before Start find historyStack
 * and screenRefs still null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    private Dictionary<UIScreenType, UIScreen> screenRefs;
    private UIPopup popup;
    private UIScreen activeScreen;
    private Stack<UIScreenType> historyStack;

    public override void Awake()
    {

    }
    void Start()
    {
        Init();

    }
    void Update()
    {

    }

    void Init()
    {
        historyStack = new Stack<UIScreenType>();

        screenRefs = new Dictionary<UIScreenType, UIScreen>();
        // Pre-filling every enum value with null keeps lookups from throwing; ShowScreen logs
        // instead when a screen is absent under this object.
        foreach (UIScreenType type in System.Enum.GetValues(typeof(UIScreenType)))
        {
            screenRefs.Add(type, null);
        }

        Debug.Log("initFirst");
        // With one child or none, no screens or popup are registered.
        if (transform.childCount <= 1)
        {
            return;
        }


        foreach (Transform child in transform)
        {
            if (child.GetComponent<UIScreen>() != null)
            {
                // Screens sharing a screenID overwrite each other, so the last child wins.
                screenRefs[child.GetComponent<UIScreen>().screenID] = child.GetComponent<UIScreen>();
            }
            else if (popup == null && child.GetComponent<UIPopup>() != null)
            {
                popup = child.GetComponent<UIPopup>();
            }
        }

        activeScreen = (from n in screenRefs where n.Value != null && n.Value.isVisible select n.Value).FirstOrDefault();
        Debug.Log("init");
    }

    public void GoToScreen(UIScreenType type)
    {
        if (activeScreen != null)
        {
            // Once history exists, going to the screen already shown adds no duplicate entry; with
            // an empty stack the current screen is always pushed.
            if (historyStack.Count != 0)
            {
                if (!activeScreen.screenID.Equals(type))
                {
                    historyStack.Push(activeScreen.screenID);
                }
            }
            else
            {
                historyStack.Push(activeScreen.screenID);
            }

            activeScreen.Hide(() => {
                ShowScreen(type);
            });
        }
        else
        {
            ShowScreen(type);
        }
    }

    public void GoBack()
    {
        if(historyStack.Count != 0)
        {
  
          activeScreen.Hide(()=>
          {
            // The pop happens only after the hide has finished.
            ShowScreen(historyStack.Pop());
          });
        }
    }
    public void ShowScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Show(null);
            activeScreen = screenRefs[type];
        }
        else
        {
            Debug.Log(type + " screen is missing from the UI Root");
        }
    }

    public void HideScreen(UIScreenType type)
    {
        if (screenRefs[type] != null)
        {
            screenRefs[type].Hide(null);
            activeScreen = null;
        }
    }

    public void ShowPopup(UIPopupType type, string title, string description, params KeyValuePair<string, System.Action>[] buttonparams)
    {
        popup.Show(type, title, description, buttonparams);
    }

    public void DismissPopup()
    {
        popup.Dismiss();
    }
}
