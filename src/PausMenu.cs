/*
 * Escape or the resume button toggles the pause screen, freezing time and blocking player fire
 * while it is open; toggling is ignored while the skill menu is showing. Exit loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PausMenu : MonoBehaviour
{
    [SerializeField]
    private Player player;
    [SerializeField]
    private GameObject pause;
    [SerializeField]
    private GameObject skillMenu;


    public void OnClickButton(int buttonID)
    {
        switch (buttonID)
        {
            case (int)PAUSEMENU_BUTTON_TYPE.BUTTON_TYPE_NONE:
                Debug.LogWarning("Please select a button ID!");
                break;
            case (int)PAUSEMENU_BUTTON_TYPE.BUTTON_TYPE_RESUME:
                ContinueGame();
                break;
            case (int)PAUSEMENU_BUTTON_TYPE.BUTTON_TYPE_EXIT:
                ExitGame();
                break;
            default:
                Debug.LogWarning("Invalid button ID!");
                break;
        }
    }

    private void Update()
    {
        // This still runs at a time scale of 0, since Update is called regardless of time scale.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ToggleMenu();
        }
    }

    private void ContinueGame()
    {
        ToggleMenu();
    }

    private void ExitGame()
    {
        SceneManager.LoadScene("MainMenu");        
        // The time scale is global and survives a scene load, so it is reset here to avoid a
        // frozen main menu.
        Time.timeScale = 1;
    }

    private void ToggleMenu() {
        if (!skillMenu.activeSelf) {
            if (!pause.activeInHierarchy) {
                pause.SetActive(true);
                Time.timeScale = 0;
                player.allowedFireing = false;
            }
            else {
                pause.SetActive(false);
                Time.timeScale = 1;
                player.allowedFireing = true;
            }
        }
    }
}
