/*
 * Runs the splash sequence. After _GameStartTimer seconds the logo appears one second later, and
 * after _logoStartTimer more seconds the scene named 1_Game loads asynchronously; timers of 2 and
 * 3 give about 6 seconds before loading starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class SplashMN : MonoBehaviour {
    public int _GameStartTimer;
    public int _logoStartTimer;
    public GameObject _logo;

	// Use this for initialization
	void Start () 
    {        
        StartCoroutine(StartGameScene(_GameStartTimer,"1_Game"));
	}

    public IEnumerator StartLogo(float _timer) 
    {
        yield return new WaitForSeconds(_timer);
        _logo.SetActive(true);
    }
    
    #region Game Start
    public IEnumerator StartGameScene(float _timer, string _sceneName)
    {
        yield return new WaitForSeconds(_timer);
        Debug.Log("Start Load Scene");
        // Yielding the nested coroutine waits until the logo has been shown.
        yield return StartCoroutine(StartLogo(1.0f));
        yield return new WaitForSeconds(_logoStartTimer);
        AsyncOperation async = SceneManager.LoadSceneAsync(_sceneName);
        yield return async;
        Debug.Log("Loading Done");
    }

    #endregion
}
