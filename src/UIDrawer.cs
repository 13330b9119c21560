/*
 * Slides a drawer panel horizontally. Show and Dismiss only set a target x and a flag, and Update
 * eases the anchored x toward the target with SmoothDamp until it arrives. Awake also wires each
 * button in ButtonToScreenList to open its paired screen through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDrawer : MonoBehaviour
{
    float timeToSlide = 0.15f;

    RectTransform drawerRect = null;

    bool isSliding = false;

    float targetXPos = 0.0f;

    float currentXPos = 0;

    /// <summary>
    /// SmoothDamp velocity carried from frame to frame; it is not reset by Show or Dismiss, so a
    /// reversed slide starts from the current motion.
    /// </summary>
    float currentVelocity = 0;

    public List<NavigationPair> ButtonToScreenList; 

   
    // Start is called before the first frame update
    void Awake()
    {
        drawerRect = transform.GetComponent<RectTransform>();
        BindButtonsToScreens();
    }

    // Update is called once per frame
    void Update()
    {
        if(isSliding)
        {
            SlideAnimation();
        }
    }

    private void BindButtonsToScreens()
    {

        if (ButtonToScreenList.Count != 0)
        {
            for (int i = 0; i < ButtonToScreenList.Count; i++)
            {
                // Copying into locals inside the loop gives each listener its own button and
                // screen.
                Button tempButton = ButtonToScreenList[i].button;
                UIScreenType tempScreen = ButtonToScreenList[i].screen;
                tempButton.onClick.AddListener(() =>
                {
                    Singleton<UIManager>.Instance.GoToScreen(tempScreen);
                });
            }
        }
    }

    void SlideAnimation()
    {
        currentXPos = Mathf.SmoothDamp(drawerRect.anchoredPosition.x, targetXPos, ref currentVelocity, timeToSlide);

        drawerRect.anchoredPosition = new Vector2(currentXPos, drawerRect.anchoredPosition.y);

        // SmoothDamp only approaches the target, so within 0.01 units the position snaps to it and
        // sliding stops.
        if(IsApproximately(drawerRect.anchoredPosition.x,targetXPos,0.01f))
        {
            drawerRect.anchoredPosition = new Vector2(targetXPos, drawerRect.anchoredPosition.y);
            isSliding = false;
        }
    }

    bool IsApproximately(float a,float b,float tolerance)
    {
        return Mathf.Abs(a - b) < tolerance;
    }
    public void Show()
    {
        // The open position equals the drawer's width, so a 300-wide drawer slides to x = 300;
        // closed is x = 0.
        targetXPos = drawerRect.sizeDelta.x;

        isSliding = true;
    }

    public void Dismiss()
    {
        targetXPos = 0.0f;

        isSliding = true;
    }


}
