/*
 * Each loot box rolls one gift when it starts, and holds the gift's key and amount until the gift
 * is given; the serialized GiftType picks which settings are used. A Player-tagged collider
 * entering or leaving the box's trigger registers or unregisters the box with the scene's
 * LootBoxScreen. That screen later calls GiveGiftToUser, which passes the rolled values to
 * GameConfiguration, plays the opening animation and closes the screen. Once opened, the box does
 * not register again.
 */
using UnityEngine;
namespace LootBox {
[System.Serializable]
public class GameCurrency {
    public string gameCurrencyKey;
    public int min_CurrenyLimit;
    public int max_CurrencyLimit;
}
[System.Serializable]
public class GameWeapon {
    public string gameWeaponKey;
    public int weaponIndex;
}
[System.Serializable]
public class GameGrenade {
    public string gameGrenadeKey;
    public int min_GrenadeLimit;
    public int max_GrenadeLimit;
}
[System.Serializable]
public class GameGifts {
    public GameCurrency digitalCurrency;
    public GameWeapon weapon;
    public GameGrenade grenade;
    public PlayerHealth health;
}
[System.Serializable]
public class PlayerHealth {
    public string playerHealthKey;
    public int min_LimitHealth;
    public int max_LimitHealth;
}
public class LootBoxController : MonoBehaviour
{
    public GameGifts gifts;
    private string giftKey;
    private int giftValue;
    private bool isOpened;
    [SerializeField] private GiftType gift;
    [SerializeField] private Sprite spr_gift;
    [SerializeField] private Animator anim_Box;
    private LootBoxScreen lootBoxScreen;
    private void Awake()
    {
        // Looked up once here for the trigger handlers; FindObjectOfType returns null if no active
        // LootBoxScreen exists at this point.
        lootBoxScreen = FindObjectOfType<LootBoxScreen>();    
    }
    private void Start()
    {
        InitBox();
    }
    public GiftType GetGiftType()
    {
        return gift;
    }
    private void InitBox()
    {
        switch(GetGiftType())
        {
            case GiftType.DigitalCurrency://Game Cash And Diamonds
            // Random.Range with ints excludes the max, so limits 10 and 20 give 10 to 19, and
            // equal limits give exactly that value.
            SetGiftAttributes(gifts.digitalCurrency.gameCurrencyKey,Random.Range(gifts.digitalCurrency.min_CurrenyLimit,gifts.digitalCurrency.max_CurrencyLimit));
            break;
            case GiftType.GameWeapon:
            // Weapon gifts are not random: the value is the configured weaponIndex.
            SetGiftAttributes(gifts.weapon.gameWeaponKey,gifts.weapon.weaponIndex);
            break;
            case GiftType.GameGrenade:
            SetGiftAttributes(gifts.grenade.gameGrenadeKey,Random.Range(gifts.grenade.min_GrenadeLimit,gifts.grenade.max_GrenadeLimit));
            break;
            case GiftType.Health:
            SetGiftAttributes(gifts.health.playerHealthKey,Random.Range(gifts.health.min_LimitHealth,gifts.health.max_LimitHealth));
            break;
        }
    }
    private void SetGiftAttributes(string key,int val)
    {   giftKey = key;
        giftValue = val;
    }
    public void GiveGiftToUser()
    {   isOpened = true;
        PlayOpenBoxAnimation();
        switch(GetGiftType())
        {
            case GiftType.DigitalCurrency://Game Cash And Diamonds
            GameConfiguration.SetVariableIntegerGameKeyValue(giftKey,giftValue);
            break;
            case GiftType.GameWeapon:
            break;
            case GiftType.GameGrenade:
            GameConfiguration.SetVariableIntegerGameKeyValue(giftKey,giftValue);
            break;
            case GiftType.Health:
            break;
        }
        // Closing through OnCancel also removes the collect-reward listener that invoked this
        // method.
        FindObjectOfType<LootBoxScreen>().OnCancel();
    }
    private void PlayOpenBoxAnimation()
    {
        anim_Box.enabled = true;
        // Hides the first ParticleSystem found on this object or its children, so one must exist.
        transform.GetComponentInChildren<ParticleSystem>().gameObject.SetActive(false);
        this.enabled = false;
    }
    public bool GetBoxStatus()
    {
        return isOpened;
    }
    private void OnTriggerEnter(Collider col) 
    {
        if(col.tag.Equals("Player") && !GetBoxStatus())
        {
            lootBoxScreen.RegisterThisLootBox(this);
        }
    }
    private void OnTriggerExit(Collider col) 
    {
        if(col.tag.Equals("Player"))
        {
            lootBoxScreen.UnRegisterThisLootBox(this);
        }
    }
    public Sprite GetGiftSpr()
    {
        return spr_gift;
    }
}
}
