/*
 * Pairs a button with a screen type, one pair per drawer button.
 */
using UnityEngine.UI;

[System.Serializable]
public class NavigationPair
{
    public Button button;
    public UIScreenType screen;
}
