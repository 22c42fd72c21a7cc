/*
 * Keeps two on/off choices in PlayerPrefs and shows them on buttons. "Sound" holds 1 when the menu
 * audio is off and is flipped by toggleMusic, while "Music" follows count, which Music_btnOff
 * raises and Update turns into a stored value and sprite each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class musicSetting : MonoBehaviour {
    public AudioSource sound;

    public Sprite soundOn, soundOff;
    public Button soundButton;

    public Sprite MusicOn, MusicOff;
    public Button MusicBtn;

    public int count=0;

    public  bool music = true;


    // Use this for initialization
    void Start () 
    {
        // The stored choices stay: the buttons and the menu sound are set to match them.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            toggleMusic();
        }
        // A stored 0 leaves count at 0, where Update changes nothing until the button is pressed.
        count = PlayerPrefs.GetInt("Music");

    }

    // Update is called once per frame
    void Update()
    {
        // At count 1, Music is stored as 1 with the off sprite, and at 2 as 0 with the on sprite.
        // At 3 all three blocks run, and count wraps to 1.
        if (count >= 1)
        {
            PlayerPrefs.SetInt("Music", 1);
            MusicBtn.GetComponent<Image>().sprite = MusicOff;

        }
        if (count >= 2)
        {
            PlayerPrefs.SetInt("Music", 0);
            MusicBtn.GetComponent<Image>().sprite = MusicOn;

        }
        if (count >= 3)
        {

            count = 1;
        }

    }

    public void toggleMusic()
    {
        if (sound.isPlaying)
        {
            PlayerPrefs.SetInt("Sound", 1);
            sound.GetComponent<AudioSource>().enabled = false;
            soundButton.GetComponent<Image>().sprite = soundOff;
            
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            soundButton.GetComponent<Image>().sprite = soundOn;
            sound.GetComponent<AudioSource>().enabled = true;
        }

    }

    public void Music_btnOff()
    {
        Debug.Log(count);
        count++;

    }
}
