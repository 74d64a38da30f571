/*
 * Main menu button handlers: the start button only reveals switchButton, while the others load the
 * "score", "about", "mainTable" or "store" scene by name; each of these scenes has to be in the
 * build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainTableButton : MonoBehaviour {

    public GameObject switchButton;

    public void startButton()
    {
        switchButton.SetActive(true);
    }
    public void scoreButton()
    {
        SceneManager.LoadScene("score");
    }
    public void aboutButton()
    {
        SceneManager.LoadScene("about");
    }
    public void backMainTable()
    {
        SceneManager.LoadScene("mainTable");
    }
    public void storeButton()
    {
        SceneManager.LoadScene("store");
    }
}
