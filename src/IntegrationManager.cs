using System;
using UnityEngine;
using LootBox;
using Services;

/// <summary>
/// Hands analytics, store and rewarded-video work to their services, and answers the loot-box
/// screen's open button.
/// </summary>
public class IntegrationManager : MonoBehaviour
{
    public static IntegrationManager Instance;
    private const string removeAdsProductID = "remove_ads";
    // Serialized: after a Cancel the screen is inactive, and FindObjectOfType would miss it.
    [SerializeField] private LootBoxScreen lootBoxScreen;
    private void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        LootBoxScreen.OpenBoxButton += OnOpenBox;
    }
    private void OnDisable()
    {
        LootBoxScreen.OpenBoxButton -= OnOpenBox;
    }
    public void GameEvent(EventName eventName, int value)
    {
        Analytics.LogEvent(eventName.ToString(), value);
    }
    public void RemoveAds()
    {
        Store.Purchase(removeAdsProductID, OnPurchased);
    }
    private void OnPurchased(bool paid, string productID)
    {
        if (paid)
        {
            GameConfiguration.SetIntegerGameKeyValue(productID, 1);
        }
    }
    public void ShowRewardedVideo(Action onCompleted)
    {
        RewardedVideo.Show(onCompleted);
    }
    private void OnOpenBox()
    {
        bool ready = RewardedVideo.IsReady();
        lootBoxScreen.InitScreen();
        lootBoxScreen.InitWatchVideoPanel(ready, () => { ShowRewardedVideo(lootBoxScreen.VideoCompleted); });
        lootBoxScreen.InitNoVideoPanel(!ready);
    }
}
