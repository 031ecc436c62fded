/*
 * Routes main menu button IDs to starting the game, opening options or quitting. Opening options
 * loads the Options prefab from Resources under this menu's parent and destroys the window shown
 * before, which at first is this menu itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour 
{
    private GameObject currentActiveWindow;

    private void Start()
    {
        currentActiveWindow = this.gameObject;
    }

    public void OnClickButton(int buttonID)
    {
        GameObject instance = null;
        // IDs are compared with MAINMENU_BUTTON_TYPE values cast to int, so each button's argument
        // must match them.
        switch (buttonID)
        {
            case (int)MAINMENU_BUTTON_TYPE.BUTTON_TYPE_NONE:
                Debug.LogWarning("Please select a button ID!");
                break;
            case (int)MAINMENU_BUTTON_TYPE.BUTTON_TYPE_START:
                StartGame();
                break;
            case (int)MAINMENU_BUTTON_TYPE.BUTTON_TYPE_OPTIONS:
                instance = Instantiate(Resources.Load<GameObject>("UI/Options"), gameObject.transform.parent);
                break;
            case (int)MAINMENU_BUTTON_TYPE.BUTTON_TYPE_EXIT:
                ExitGame();
                break;
            default:
                Debug.LogWarning("Invalid button ID!");
                break;
        }
        // Destroy last UI window...
        if (instance != null)
        {
            // Only the options case sets instance, so other buttons leave the current window
            // alone.
            Destroy(currentActiveWindow);
            currentActiveWindow = instance;
        }
    }
    private void StartGame()
    {
        SceneManager.LoadScene("Level");
    }

    private void ExitGame()
    {
        Application.Quit();     
    }
}
