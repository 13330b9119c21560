/*
 * Main menu buttons. Each plays the button sound and then removes ads, opens a confirmation popup,
 * goes to level selection or settings, or asks to rate. Popups are two-button dialogs from
 * UIManager, with each label paired with the action to run. The privacy and more-games
 * confirmations and every cancel end in OnNo, which dismisses the popup. Analytics events are sent
 * only when an IntegrationManager instance exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour
{
    [SerializeField] private Button btn_RemoveAds;
    [SerializeField] private Button btn_PrivacyPolicy;
    [SerializeField] private Button btn_Start;
    [SerializeField] private Button btn_MoreGames;
    [SerializeField] private Button btn_RateUs;
    [SerializeField] private Button btn_Setting;
    [SerializeField] private Button btn_Quit;
    [SerializeField] private string playStoreAccountID;
    private void Awake()
    {                
            btn_RemoveAds.onClick.AddListener(OnRemoveAds);	            
            btn_PrivacyPolicy.onClick.AddListener(OnPrivacyPolicy);
            btn_Start.onClick.AddListener(OnStart);
            btn_MoreGames.onClick.AddListener(OnMoreGames);
            btn_RateUs.onClick.AddListener(OnRateUs);
            btn_Setting.onClick.AddListener(OnSetting);
            btn_Quit.onClick.AddListener(OnQuit);
     }
    private void Start()
    {
        if (GameConfiguration.instance)
        {
            var topBars = FindObjectsOfType<UITopBar>();
        }
    }
    private void Update()
    {
        
    }
    private void OnRemoveAds()
    {
        GameConfiguration.PlayButtonSound();
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.RemoveAds();
        }
     }     
     private void OnItemIsPurchased(bool done, string _productID)
     {
     }   
    private void OnPrivacyPolicy()
    {
        GameConfiguration.PlayButtonSound();
        // Labels map to actions: YES opens the policy page and CANCEL just closes the popup.
        Singleton<UIManager>.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "PRIVACY POLICY", "Please Review Our privacy Policy!", new KeyValuePair<string, System.Action>("YES", OnYesPrivacy), new KeyValuePair<string, System.Action>("CANCEL", OnNo));
    }
    private void OnYesPrivacy()
    {
        Application.OpenURL("https://privacy-policy.example/home");
        // OnNo dismisses the popup once the page is opened, and it plays the button sound again.
        OnNo();
    }  
     private void OnStart()
    {
        GameConfiguration.PlayButtonSound();
        // Level buttons are refreshed from saved progress before the screen is shown.
        FindObjectOfType<UILevelSelection>().Init();
        Singleton<UIManager>.Instance.GoToScreen(UIScreenType.LevelSelection);
    }
     private void OnMoreGames()
     {
        GameConfiguration.PlayButtonSound();
        Singleton<UIManager>.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "MORE GAMES", "Play More Action Games By Solsabex?", new KeyValuePair<string, System.Action>("YES", OnYesMoreGames), new KeyValuePair<string, System.Action>("CANCEL", OnNo));
    }
    private void OnYesMoreGames()
    {
        // The store page address ends with the serialized playStoreAccountID.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=" +playStoreAccountID);
        OnNo();
    }
    private void OnRateUs()
    {
        Debug.Log("rate");
        GameConfiguration.PlayButtonSound();
        // Expects RateUS_Popup.instance to be set.
        RateUS_Popup.instance.RateUS();
    }
    private void OnSetting()
    {
        GameConfiguration.PlayButtonSound();

         Singleton<UIManager>.Instance.GoToScreen(UIScreenType.Setting);
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.MAIN_MENU_TO_SETTING_VISIT, 0);
      
        }
    }
    private void OnQuit()
    {   
        GameConfiguration.PlayButtonSound();

        // The quit event is reported when the popup opens, whether or not the player then
        // confirms.
        Singleton<UIManager>.Instance.ShowPopup(UIPopupType.TwoButtonPopup, "Confirmation", "Are Yoo Sure! \n \n You Want To Quit From Game?", new KeyValuePair<string, System.Action>("Yes", OnYes), new KeyValuePair<string, System.Action>("No", OnNo));
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.MAIN_MENU_TO_QUIT, 0);

        }
    }  
    private void OnYes()
    {   
        GameConfiguration.PlayButtonSound();
        Application.Quit();
    }
    private void OnNo()
    {
        GameConfiguration.PlayButtonSound();

        Singleton<UIManager>.Instance.DismissPopup();
    }
}
