using UnityEngine;

/// <summary>
/// Saved game values through PlayerPrefs, and the button click sound.
/// </summary>
public class GameConfiguration : MonoBehaviour
{
    public static GameConfiguration instance;
    public const string gameCashKey = "GameCash";
    public const string levelKey = "Level";
    public const string selectedLevelKey = "SelectedLevel";
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip clip_ButtonClick;
    private void Awake()
    {
        instance = this;
        // A fresh install selects level 1, so the level grid has a selection to show.
        if (!PlayerPrefs.HasKey(selectedLevelKey))
        {
            SetIntegerGameKeyValue(selectedLevelKey, 1);
        }
    }
    public static int GetIntegerGameKeyValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }
    public static void SetIntegerGameKeyValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    public static void SetVariableIntegerGameKeyValue(string key, int value)
    {
        SetIntegerGameKeyValue(key, GetIntegerGameKeyValue(key) + value);
    }
    public static void SetGameObjectStatus(GameObject obj, bool status)
    {
        obj.SetActive(status);
    }
    public static void PlayButtonSound()
    {
        if (instance)
        {
            instance.audioSource.PlayOneShot(instance.clip_ButtonClick);
        }
    }
}
