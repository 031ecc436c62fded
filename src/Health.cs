/*
 * Tracks hit points for the player or an enemy and mirrors them on a fill bar. Deaths are handled
 * in Update: an enemy lowers Game's remaining count, drops gold and is destroyed, while the player
 * is destroyed and Game shows the game over screen.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
    public int maxHealth;
    [SerializeField]
    private Image healthBar;
    [SerializeField, Header("Only required when this script is on the player.")]
    private Text healthText;
    public bool canTakeDamage = true;
    [SerializeField]
    private float cooldown;
    [SerializeField]
    private Animator anim;
    private CameraScript cam;
    private float currentHealth;
    private Game game;
	private Drop drop;

	void Start()
    {
        ResetHealth();
        game = FindObjectOfType<Game>();
		if (gameObject.CompareTag("Player"))
		{
			cam = FindObjectOfType<CameraScript>();
		}

        // With maxHealth below 2 the bar's parent object is hidden.
        if (maxHealth < 2)
        {
            healthBar.transform.parent.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        if (currentHealth <= 0)
        {
            if (gameObject.CompareTag("Enemy"))
            {
                gameObject.GetComponent<Enemy>().walkVelocity = 0f;
                game.enemiesLeft--;
				gameObject.GetComponent<Drop>().DropGold();
                Destroy(gameObject);
			}
            if (gameObject.CompareTag("Player"))
            {
                Destroy(gameObject);
                game.GameOver();
            }
		}
    }

    /// <summary>
    /// Called at start and by Game.NextRound, so a maxHealth raised in the skill menu takes effect
    /// on the next round.
    /// </summary>
    public void ResetHealth()
    {
        currentHealth = maxHealth;
        healthBar.fillAmount = currentHealth / maxHealth;
    }

    public void TakeDamage(float damage)
    {
        if (canTakeDamage)
        {
            currentHealth -= damage;
            // currentHealth is a float, so this is real division: 3 of 4 gives 0.75.
            healthBar.fillAmount = currentHealth / maxHealth;
            if (healthText != null) {
                healthText.text = "" + currentHealth;
            }
            // Only the player shakes the camera, plays a hit animation and becomes immune until
            // RemoveImmortal re-enables damage after cooldown seconds.
            if (gameObject.CompareTag("Player"))
            {
                cam.ShakeCamera(3f, 0.7f);
                StartCoroutine(RemoveImmortal());
                anim.SetBool("isTakeDamage", true);
                canTakeDamage = false;
            }
        }
    }

    IEnumerator RemoveImmortal() {
        yield return new WaitForSeconds(cooldown);
        canTakeDamage = true;
    }
}
