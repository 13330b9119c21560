/*
 * Shared button handlers for gameplay screens. Home, restart and next show the loading screen and
 * load a scene through UILoading, reporting a GameEvent when an IntegrationManager exists; resume
 * hides the pause screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIBaseGamePlay : MonoBehaviour
{
    [SerializeField] private UILoading loading;
    public void OnHome()
    {
       
        // Resetting timeScale to 1 lets UILoading's WaitForSeconds, which counts scaled time,
        // elapse before the scene loads.
        ChangeTimeScale();
        GameConfiguration.PlayButtonSound();
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.GO_TO_MAIN_MENU, 0);

        }
        GameConfiguration.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");

    }
    public void OnRestart()
    {
        ChangeTimeScale();
        GameConfiguration.PlayButtonSound();
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.REPLAY, 0);
        }
        GameConfiguration.SetGameObjectStatus(loading.gameObject, true);
        loading.Init(SceneManager.GetActiveScene().name);
    }
    public void OnResume()
    {
        ChangeTimeScale();
        GameConfiguration.PlayButtonSound();
        // Expects an active UIPauseScreen in the scene, which is only hidden here.
        GameConfiguration.SetGameObjectStatus(FindObjectOfType<UIPauseScreen>().gameObject, false);
    }
    public void OnNext()
    {
        GameConfiguration.PlayButtonSound();
        if (IntegrationManager.Instance)
        {
            IntegrationManager.Instance.GameEvent(EventName.NEXT_LEVEL, 0);
        }
        GameConfiguration.SetGameObjectStatus(loading.gameObject, true);
        loading.Init("MainMenu");
    }
    public void WatchVideo()
    {
        if (IntegrationManager.Instance)
        {
            // null is passed as the callback, so nothing is run after the video from here.
            IntegrationManager.Instance.ShowRewardedVideo(null);
        }
    }
    private void ChangeTimeScale()
    {
        Time.timeScale = 1;
    }
}
