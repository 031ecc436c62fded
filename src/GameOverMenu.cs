/*
 * Holding any key fills the bar by 0.01 per frame, releasing drains it by 0.03; a full bar reloads
 * the Level scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverMenu : MonoBehaviour
{
    [SerializeField]
    private Image bar;

    private void Update()
    {
        if (Input.anyKey)
        {
            bar.fillAmount += 0.01f;
        } else
        {
            bar.fillAmount -= 0.03f;
        }

        if (bar.fillAmount >= 1f)
        {
            SceneManager.LoadScene("Level");
        }
    }
}
