/*
 * Hides this screen and opens the skill menu through Game.
 */
using UnityEngine;

public class RoundWinScreen : MonoBehaviour
{
    [SerializeField]
    private Game game;

    public void ShowUpSkillmenu()
    {
        gameObject.SetActive(false);
        game.ShowSkillmenu();
    }
}
