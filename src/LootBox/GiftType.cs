/*
 * Kinds of loot-box gift; GamePlay uses DigitalCurrency and GameGrenade.
 */
namespace LootBox {
public enum GiftType {
    DigitalCurrency,
    GameWeapon,
    GameGrenade,
    Health
}
}
