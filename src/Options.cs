/*
 * Shows the slider values as percentages every frame and, on AcceptChanges, applies the sound
 * value as global audio volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Options : MonoBehaviour
{
    [SerializeField]
    private Text soundText;
    [SerializeField]
    private Text musicText;
    [SerializeField]
    private Slider soundSlider;
    [SerializeField]
    private Slider musicSlider;

    private int soundValue;
    private int musicValue;
    private int resoValue;


    private void Update()
    {
        soundValue = (int)soundSlider.value;
        musicValue = (int)musicSlider.value;

        soundText.text = "SOUND: " + soundSlider.value + "%";
        musicText.text = "MUSIC: " + musicSlider.value + "%";
    }

    public void AcceptChanges()
    {
        // A value of 75 becomes a volume of 0.75; the int cast drops any fraction.
        AudioListener.volume = soundValue / 100f;
    }
}
