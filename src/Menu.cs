using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class Menu : MonoBehaviour
{
    public GameObject _spawner;
    public GameObject _menu;
    public GameObject _ScoreCounter;
    public GameObject _LastScore;

    public NewHighScore _ScoreScript;


    void Start()
    {
        _ScoreScript = GameObject.Find("Score Counter").GetComponent<NewHighScore>();
    }

    public void Quit()
    {
        // EditorApplication only works inside the editor; a standalone build cannot reference it.
#if UNITY_EDITOR
        EditorApplication.isPlaying = false;
#else
        Application.Quit();
#endif
    }

    /// <summary>
    /// Hides the menu, starts spawning and tells the score counter to start counting.
    /// </summary>
    public void Starter()
    {
        _ScoreScript.MenuCheck = false;
        _LastScore.SetActive(false);
        _spawner.SetActive(true);
        _menu.SetActive(false);
    }
}
