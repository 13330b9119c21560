/*
 * One level button: a click tells the scene's UILevelSelection to select and highlight this
 * level's 1-based index. On Start, level 1 stores 1 under its level key, so UILevelSelection.Init
 * always finds it unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UILevelItem : MonoBehaviour
{
    [SerializeField] private int levelIndex;
    private Button btn_Level;
    private UILevelSelection levelSelection;
    private void Awake() 
    {
        levelSelection = FindObjectOfType<UILevelSelection>(); 
        btn_Level = GetComponent<Button>();
        btn_Level.onClick.AddListener(OnLevel);
    }
    private void Start() 
    {
        if(levelIndex.Equals(1))
        {
            GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.levelKey + levelIndex,1);
        }
    }
    public int GetLevelIndex()
    {
        return levelIndex;
    }
    private void OnLevel()
    {
        levelSelection.SetSelectedLevelIndex(levelIndex);
        levelSelection.UpdateSprite(levelIndex);
        GameConfiguration.PlayButtonSound();
    }
}
