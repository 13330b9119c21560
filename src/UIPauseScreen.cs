using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stops game time while it is shown. Its buttons use the shared gameplay handlers.
/// </summary>
public class UIPauseScreen : UIBaseGamePlay
{
    [SerializeField] private Button btn_Resume;
    [SerializeField] private Button btn_Home;
    [SerializeField] private Button btn_Restart;
    void Start()
    {
        btn_Resume.onClick.AddListener(OnResume);
        btn_Home.onClick.AddListener(OnHome);
        btn_Restart.onClick.AddListener(OnRestart);
    }
    private void OnEnable()
    {
        Time.timeScale = 0;
    }
}
