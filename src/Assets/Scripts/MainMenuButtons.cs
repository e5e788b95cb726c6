/*
 * Public handlers for menu buttons, which switch scenes by build index or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuButtons : MonoBehaviour
{
    public void PlayGame()
    {
        SceneManager.LoadScene(1);
    }

    public void QuitGame()
    {
        Debug.Log("Quit!");
        Application.Quit();
    }

    public void ViewCredits()
    {
        SceneManager.LoadScene(5);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Only logs a message and loads no scene.
    /// </summary>
    public void TestGame()
    {
        Debug.Log("Test!");
    }
}
