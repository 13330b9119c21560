/*
 * Drives the loot-box dialog. A box registered by its trigger shows the open button, and pressing
 * that button raises the static OpenBoxButton event. Callers then show the watch-video or no-video
 * panel, and VideoCompleted brings up the collect-reward panel, whose button calls the box's
 * GiveGiftToUser. Listeners on the watch-video and collect buttons are added for each showing and
 * cleared by OnCancel or RemoveListeners, so repeated openings do not stack them.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
namespace LootBox {
public class LootBoxScreen : MonoBehaviour
{
    [SerializeField] private Button btn_OpenBox;
    [SerializeField] private Button btn_WatchVideo;
    [SerializeField] private Button btn_Cancel;
    [SerializeField] private Button btn_CollectReward;
    [SerializeField] private Button btn_OK;
    [SerializeField] private Image img_Prize;
    [SerializeField] private GameObject pnl_WatchVideo;
    [SerializeField] private GameObject pnl_CollectReward;
    [SerializeField] private GameObject pnl_NoVideo;
    private LootBoxController currentLootBox;
    //Events
    public static event Action OpenBoxButton;
    private void Awake() 
    {
       btn_OpenBox.onClick.AddListener(OnOpenBox);
       btn_Cancel.onClick.AddListener(OnCancel);
       btn_OK.onClick.AddListener(OnOK);
    }
    private void OnOpenBox()
    {   
        // The null check keeps a press with no subscribers from throwing.
        if(OpenBoxButton != null)
        {
            OpenBoxButton.Invoke();
        }
    }
    private void OnOK()
    {
        RemoveListeners();
        currentLootBox = null;
        GameConfiguration.SetGameObjectStatus(pnl_NoVideo,false);
        GameConfiguration.SetGameObjectStatus(btn_Cancel.gameObject,true);
        SetScreens(false);
    }
    public void InitScreen()
    {
        GameConfiguration.SetGameObjectStatus(gameObject,true);
    }
    public void InitWatchVideoPanel(bool val,Action video)
    {
        if(val)
        {   GameConfiguration.SetGameObjectStatus(pnl_WatchVideo,val);
            // Added only when val is true; each click runs the caller's video action until the
            // listeners are removed.
            btn_WatchVideo.onClick.AddListener(()=> {video.Invoke();});
        }
        // Hiding the open button while a panel is up keeps the event from being raised again.
        GameConfiguration.SetGameObjectStatus(btn_OpenBox.gameObject,false);
        SetScreens(true);
    }
    public void InitNoVideoPanel(bool val)
    {
        if(val)
        {
            // Cancel is hidden, so only OK closes the no-video panel. OK shows Cancel again.
            GameConfiguration.SetGameObjectStatus(btn_Cancel.gameObject,false);
            GameConfiguration.SetGameObjectStatus(pnl_NoVideo,val);
        }
        GameConfiguration.SetGameObjectStatus(btn_OpenBox.gameObject,false);
        SetScreens(true);
    }
    public void InitCollectRewardPanel(bool val,Sprite spr,Action reward)
    {
        if(val)
        {
            img_Prize.sprite = spr;
            btn_CollectReward.onClick.AddListener(()=> {reward.Invoke();});
            GameConfiguration.SetGameObjectStatus(pnl_WatchVideo,false);
            GameConfiguration.SetGameObjectStatus(pnl_CollectReward,val);
        }
    }
    /// <summary>
    /// Deactivates this whole object as well, so InitScreen is needed before it shows again.
    /// </summary>
    public void OnCancel()
    {
        btn_WatchVideo.onClick.RemoveAllListeners();
        btn_CollectReward.onClick.RemoveAllListeners();
        GameConfiguration.SetGameObjectStatus(pnl_WatchVideo,false);
        GameConfiguration.SetGameObjectStatus(pnl_CollectReward,false);
        GameConfiguration.SetGameObjectStatus(gameObject,false);
    }
    public void RemoveListeners()
    {
        btn_CollectReward.onClick.RemoveAllListeners();
        btn_WatchVideo.onClick.RemoveAllListeners();
    }
    //Register This Loot Box
    public void RegisterThisLootBox(LootBoxController box)
    {   Debug.Log("screen show");
        btn_OpenBox.gameObject.SetActive(true);
        currentLootBox = box;
    }
    public void UnRegisterThisLootBox(LootBoxController box)
    {   btn_OpenBox.gameObject.SetActive(false);
        currentLootBox = null;
    }
    public void VideoCompleted()
    {
        // currentLootBox is null after the player leaves the trigger or after OK, and then a
        // finished video shows nothing.
        if(currentLootBox)
        {  InitCollectRewardPanel(true,currentLootBox.GetGiftSpr(),currentLootBox.GiveGiftToUser);
        }
    }
    /// <summary>
    /// Expects the first child and that child's first child to be the dialog roots; both are
    /// toggled together.
    /// </summary>
    private void SetScreens(bool val)
    {
        GameConfiguration.SetGameObjectStatus(transform.GetChild(0).gameObject,val);
        GameConfiguration.SetGameObjectStatus(transform.GetChild(0).GetChild(0).gameObject,val);
    }
}
}
