/*
 * Runs the settings panel. Awake loads the saved music and sound flags through ControlMain,
 * applies them, then wires the close, toggle, support and privacy buttons, each of which plays the
 * click sound first. Every Open or Close method sets the local flag, updates the toggle visual,
 * tells the sound controller and saves the flag. This keeps the field, the visual and the stored
 * setting in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSettings : MonoBehaviour {
    public GameObject ControlMain;
    public GameObject ControlSound;

    public GameObject buttonSettingsClose;
    public GameObject buttonMusic;
    public GameObject buttonSound;
    public GameObject buttonSupport;
    public GameObject buttonPrivacy;

    private bool music = false;
    private bool sound = false;
 
    void Awake() {
        // Applying the loaded value also saves it again, because each Open and Close method saves.
        if(ControlMain.GetComponent<ControlMain>().LoadMusic()) {
            OpenMusic();
        }
        else {
            CloseMusic();
        }
        if (ControlMain.GetComponent<ControlMain>().LoadSound()) {
            OpenSound();
        }
        else {
            CloseSound();
        }

        buttonSettingsClose.GetComponent<Button>().onClick.AddListener(() => {
            ControlMain.GetComponent<ControlMain>().PlaySoundClick();            
            ControlMain.GetComponent<ControlMain>().CanvasBack();
        });

        // The toggle flips according to the music field, which Awake has already matched to the
        // saved setting.
        buttonMusic.GetComponent<Button>().onClick.AddListener(() => {
            ControlMain.GetComponent<ControlMain>().PlaySoundClick();
            if (music) {
                CloseMusic();
            }else {
                OpenMusic();
            }
        });
        buttonSound.GetComponent<Button>().onClick.AddListener(() => {
            ControlMain.GetComponent<ControlMain>().PlaySoundClick();
            if (sound) {
                CloseSound();
            }else {
                OpenSound();
            }
        });
        // Both links open outside the game through Application.OpenURL, after the click sound.
        buttonSupport.GetComponent<Button>().onClick.AddListener(()=> {
            ControlMain.GetComponent<ControlMain>().PlaySoundClick();
            Application.OpenURL("mailto:support@studio.example");
        });
        buttonPrivacy.GetComponent<Button>().onClick.AddListener(() => {
            ControlMain.GetComponent<ControlMain>().PlaySoundClick();
            Application.OpenURL("https://studio.example/privacy-policy");
        });
    }

    public void OpenMusic() {
        music = true;
        buttonMusic.GetComponent<UIToggle>().Open();
        ControlSound.GetComponent<ControlSound>().MusicOpen();

        ControlMain.GetComponent<ControlMain>().SaveMusic(music);
    }
    public void CloseMusic() {
        music = false;
        buttonMusic.GetComponent<UIToggle>().Close();
        ControlSound.GetComponent<ControlSound>().MusicMute();
        
        ControlMain.GetComponent<ControlMain>().SaveMusic(music);
    }

    public void OpenSound() {
        sound = true;
        buttonSound.GetComponent<UIToggle>().Open();
        ControlSound.GetComponent<ControlSound>().SoundOpen();

        ControlMain.GetComponent<ControlMain>().SaveSound(sound);
    }
    public void CloseSound() {
        sound = false;
        buttonSound.GetComponent<UIToggle>().Close();
        ControlSound.GetComponent<ControlSound>().SoundMute();
        
        ControlMain.GetComponent<ControlMain>().SaveSound(sound);
    }
}
