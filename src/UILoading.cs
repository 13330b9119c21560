/*
 * Loads a scene asynchronously after hiding the top bar and waiting one second, and copies the
 * load progress to the slider each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UILoading : MonoBehaviour
{
    [SerializeField] private Slider slider_Loading;
    public GameObject Topbar;
    AsyncOperation async;
    // Start is called before the first frame update
    void Start()
    {
        slider_Loading.value = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(async != null)
        {
            slider_Loading.value = async.progress;
        }
        
    }

    public void Init(string sceneName)
    {
        StartCoroutine(LoadScene(sceneName));
    }
    IEnumerator LoadScene(string sceneName)
    {
        Topbar.SetActive(false);
        // The wait counts scaled time, so it does not finish while timeScale is 0.
        yield return new WaitForSeconds(1.0f);
        async = SceneManager.LoadSceneAsync(sceneName);
    }
}
