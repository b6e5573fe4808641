using UnityEngine;
using UnityEditor;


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
        EditorApplication.isPlaying = false;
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
