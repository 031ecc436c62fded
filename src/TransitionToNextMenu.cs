using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// this script will transition from one menu to the next
/// </summary>
public class TransitionToNextMenu : MonoBehaviour
{
    //serialize field next menu
    [SerializeField] private GameObject nextMenu;

    /// <summary>
    /// Checked every frame in Update, so any key press, even one held from the previous menu, swaps
    /// this menu at once.
    /// </summary>
    [SerializeField][Header("When the player press any button, the next menu will pop up.")] private bool ifClickAnyButton;

	//if we want this menu to transition to the next menu in n seconds.
    [SerializeField][Header( "When you want a certain time to the next menu." )] private bool ifCertainTime;

	//if seconds seconds, it will transition
    [SerializeField]private float certainTime;

    /// <summary>
    /// Left empty, no click listener is added and only the key or timer options can trigger the
    /// swap.
    /// </summary>
    [SerializeField][Header("When you want the player need to click on a button to change the menu.")] private Button ifClickedThisButton;

    void Start()
    {

        if ( ifClickedThisButton != null)
        {
             ifClickedThisButton.onClick.AddListener(Transition);
        }
    }

    // Update is called once per frame
    void Update()
    {        
        if ( ifClickAnyButton == true && Input.anyKeyDown == true )
        {
            Transition();
        }
        else if ( ifCertainTime == true)
        {
            // The serialized value is counted down in place; with 2 seconds at 60 fps it reaches
            // zero after about 120 frames.
            certainTime -= Time.deltaTime;
            if ( certainTime <= 0)
            {
                Transition();
            }
        }
    }
    
	//create next menu, and destroy this game object
    private void Transition()
    {
       // The next menu is made a sibling under the same parent, so it appears in the same canvas
       // spot.
       Instantiate( nextMenu, gameObject.transform.parent );
       // Destroy takes effect at the end of the frame; Update's else-if keeps this to one call a frame.
       Destroy( gameObject );
    }
}
