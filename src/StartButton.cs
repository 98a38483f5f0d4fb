/*
 * Sets up the screen for each platform at start, maps Escape to backing out of scenes by build
 * index, and provides handlers that load the menu, game and upgrade scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartButton : MonoBehaviour {


    void Start()
    {
        // Android runs fullscreen at 720 by 1280 with the screen kept awake; other platforms get a
        // 540 by 960 window with the cursor confined to it.
        if (Application.platform == RuntimePlatform.Android)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Screen.SetResolution(720, 1280, true);
        }
        else
        {
            Screen.SetResolution(540, 960, false);
            Cursor.lockState = CursorLockMode.Confined;
        }
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Index 0 quits, 1 returns to 0, and 3 returns to 1; index 2, the scene StartGame
            // loads, does not react to Escape here.
            if(SceneManager.GetActiveScene().buildIndex == 0)
            {
                Application.Quit();
            }
            else if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                SceneManager.LoadScene(0);
            }
            else if(SceneManager.GetActiveScene().buildIndex == 3)
            {
                SceneManager.LoadScene(1);
            }
        }
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(1);
    }

    public void StartGame()
    {
        SceneManager.LoadScene(2);
    }

    public void UpgradeMenu()
    {
        SceneManager.LoadScene(3);
    }
}
