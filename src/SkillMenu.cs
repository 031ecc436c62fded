/*
 * A skill shop shown between rounds, where gold buys upgrades to the player's health, speed,
 * damage and gold magnet. Each purchase goes through Skill, which checks gold and the skill's
 * progress bar, applies the upgrade, charges the cost and fills the bar by a tenth; the upgrade
 * also raises that skill's price. Start hands control back to Game.NextRound and shows the in-game
 * UI again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SkillMenu : MonoBehaviour
{
    [SerializeField]
    private Text pointsText;

    [SerializeField]
    private Game game;

    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameObject ui;

    [SerializeField]
    private Text healthText;
    [SerializeField]
    private Text speedText; 
    [SerializeField]
    private Text magnetText;
    [SerializeField]
    private Text damageText;

    [SerializeField]
    private Image healthBar;
    [SerializeField]
    private Image speedBar;
    [SerializeField]
    private Image magnetBar;
    [SerializeField]
    private Image damageBar;

    [SerializeField]
    private SkillCosts skillCosts;
    [SerializeField]
    private SurchargeSkillCosts surchargeSkillCosts;
    [SerializeField]
    private AddSkillValues addSkillValues;


    public void OnClickButton(int buttonID)
    {
        switch (buttonID)
        {
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_NONE:
                Debug.LogWarning("Please select a button ID!");
                break;
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_HEALTH:
                Skill(skillCosts.Health, healthBar, SkillHealth);
                break;
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_SPEED:
                Skill(skillCosts.Speed, speedBar, SkillSpeed);
                break;
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_DAMAGE:
                Skill(skillCosts.Damage, damageBar, SkillDamage);
                break;
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_MAGNET:
                Skill(skillCosts.Magnet, magnetBar, SkillMagnet);
                break;
            case (int)SKILLMENU_BUTTON_TYPE.BUTTON_TYPE_START:
                StartNextRound();
                break;
            default:
                Debug.LogWarning("Invalid button ID!");
                break;
        }
    }

    public void UpdatePointDisplay()
    {
        pointsText.text = game.gold.ToString();
    }

    private void Update()
    {
        // Labels show the current prices, which change after each purchase.
        healthText.text = skillCosts.Health.ToString();
        speedText.text = skillCosts.Speed.ToString();
        magnetText.text = skillCosts.Magnet.ToString();
        damageText.text = skillCosts.Damage.ToString();
    }

    private void StartNextRound()
    {
        game.NextRound();
        ui.SetActive(true);
    }

    private void SkillHealth()
    {
        player.GetComponent<Health>().maxHealth += addSkillValues.Health;
        // The new maximum applies once Game.NextRound calls ResetHealth.
        skillCosts.Health += surchargeSkillCosts.Health;
    }

    private void SkillDamage()
    {
        player.GetComponent<Player>().damage += addSkillValues.Damage;
        skillCosts.Damage += surchargeSkillCosts.Damage;
        print(player.GetComponent<Player>().damage);
    }

    private void SkillMagnet()
    {
        // Setup adds to the magnet's radius and intensity; a positive intensity also switches it
        // on.
        player.GetComponent<GoldMagnet>().Setup(addSkillValues.magnetRange, addSkillValues.magnetIntensity);
        skillCosts.Magnet += surchargeSkillCosts.Magnet;
    }

    private void SkillSpeed()
    {
        player.GetComponent<Player>().speed += addSkillValues.Speed;
        skillCosts.Speed += surchargeSkillCosts.Speed;
    }

    private void Skill(int costs, Image progressBar, System.Action action)
    {
        // A bar reading 1 blocks further purchases of that skill.
        if (CheckEnoughPoints(costs) && progressBar.fillAmount != 1)
        {
            // costs was read before action raises the price, so the old price is charged: with
            // cost 10 and surcharge 5, the player pays 10 and the next price is 15.
            action();
            SubstractPoints(costs);
            progressBar.fillAmount += 0.1f;
        }
    }

    private void OnEnable()
    {
        // The in-game UI is hidden whenever this menu becomes active and shown again by
        // StartNextRound.
        ui.SetActive(false);
    }

    private bool CheckEnoughPoints(int p)
    {
        // Spending down to exactly 0 is allowed: 30 gold buys a skill costing 30.
        return game.gold - p >= 0;
    }

    private void SubstractPoints(int p)
    {
        game.gold -= p;
        UpdatePointDisplay();
    }
}
