using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gun-selection store. Shows the saved cash.
/// </summary>
public class WeaponStoreManager2D : MonoBehaviour
{
    [SerializeField] private Text txt_Cash;
    public void Init()
    {
        txt_Cash.text = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey).ToString();
    }
}
