/*
 * Level selection screen. Init locks or unlocks each level button from its saved level key and
 * highlights the saved selection. Items report clicks through SetSelectedLevelIndex and
 * UpdateSprite, and Next saves the choice and moves to weapon selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelSelection : MonoBehaviour
{
    [SerializeField] private Button btn_Back;
    [SerializeField] private Button btn_Next;
    [SerializeField] private UILevelItem[] levels;
    [SerializeField] private Sprite spr_UnSelected;
    [SerializeField] private Sprite spr_Selected;
    [SerializeField] private Sprite spr_Locked;
    [SerializeField] private GameObject[] img_targets;
    private int selectedLevel;
    private void Awake() 
    {
        btn_Back.onClick.AddListener(OnBack);
        btn_Next.onClick.AddListener(OnNext);    
    }
    void Start()
    {
        selectedLevel = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.selectedLevelKey);
     }
    /// <summary>
    /// index is 1-based and must lie within img_targets, where element index - 1 belongs to that
    /// level.
    /// </summary>
    public void SetSelectedLevelIndex(int index)
    {
        selectedLevel = index;
        for (int i = 0; i < img_targets.Length; i++)
        {
            img_targets[i].SetActive(false);
        }
        img_targets[index - 1].SetActive(true);
    }
    public void UpdateSprite(int index)
    {
        foreach(UILevelItem item in levels)
        {
            // Every item is reset to its unlocked or locked sprite before the chosen one is marked
            // as selected.
            item.GetComponent<Image>().sprite = item.GetComponent<Button>().interactable ? spr_UnSelected : spr_Locked;
        }
        print(index);
        // Uses levels[index - 1] like SetSelectedLevelIndex does, so levels must be ordered by
        // level number.
        levels[index - 1].GetComponent<Image>().sprite = spr_Selected;
    }
    private void OnBack()
    {
        Singleton<UIManager>.Instance.GoBack();
        GameConfiguration.PlayButtonSound();
    }
    private void OnNext()
    {
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.selectedLevelKey,selectedLevel);
        // The weapon store is initialised before its screen is shown.
        FindObjectOfType<WeaponStoreManager2D>().Init();
        Singleton<UIManager>.Instance.GoToScreen(UIScreenType.GunSelection);
        GameConfiguration.PlayButtonSound();
        
    }
    public void Init()
    {
        
        foreach(UILevelItem item in levels)
        {
             int levelIndex = item.GetLevelIndex();
             int result = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.levelKey + levelIndex);
             Button btn = item.GetComponent<Button>();
             // A stored 0 means locked; any other value unlocks the level.
             if(result.Equals(0))
             {
               btn.image.sprite = spr_Locked;
               btn.interactable = false;
             }
             else
             {
               btn.image.sprite = spr_UnSelected;
               btn.interactable = true;
             }
        }
        UpdateSprite(GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.selectedLevelKey));
    }
}
