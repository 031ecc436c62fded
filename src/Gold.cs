/*
 * A coin pickup that counts down decayTime and then triggers its DestroyCoin animation. Touching
 * the player adds its amount to Game's gold, plays the pickup sound and triggers GetCoin; the
 * amount is set by Drop right after spawning.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{
    private Game game;
    private int dropAmount;

    private AudioSource audioSource;
    private Animator anim;


    [SerializeField]
    private float decayTime = 5;

    public int DropAmount
    {
        set
        {
            dropAmount = value;
        }
    }

    void Start()
    {
		game = FindObjectOfType<Game>();
        audioSource = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }
    void Update()
    {
        decayTime -= Time.deltaTime;
        if (decayTime <= 0)
        {
            anim.SetBool("DestroyCoin", true);
		}
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            game.gold += dropAmount;
            audioSource.Play();
            anim.SetBool("GetCoin", true);
        }
    }

}
