/*
 * Button handlers that restore normal time and then load a scene or resume play.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public void RetryButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(2);
    }
    public void TitleButton()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

    public void ResumeButton()
    {
        // Clears the manager's pause flag so Player can fire again.
        GameManager.instance.pause = false;
        GameManager.instance.PausePanel.SetActive(false);
        Time.timeScale = 1;
    }
}
