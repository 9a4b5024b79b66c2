/*
 * Plays the game's music and sound effects, each held as an AudioSource on its own GameObject
 * assigned in the Inspector, and mutes or unmutes them as two groups. Music goes through a single
 * currentMusic slot so that only the chosen track keeps playing. Effects are fired by one method
 * per clip, and a few chain into later clips through Invoke with delays, so the method names used
 * as strings must stay unchanged. Letter sounds are picked from arrays by how many letters are
 * chosen. Tile drop and coin collection are played through their own TileDrop and CollectCoin
 * components rather than a bare AudioSource.
 */
using UnityEngine;

public class ControlSound : MonoBehaviour
{
    /// <summary>
    /// Music tracks; MusicMute and MusicOpen toggle all three together, whichever one is current.
    /// </summary>
    public GameObject MusicMain;
    public GameObject MusicGame;
    public GameObject MusicWin;

    public GameObject SoundStart;
    public GameObject SoundWin;
    public GameObject SoundIn;
    public GameObject SoundOut;
    public GameObject SoundRemove;
    public GameObject SoundVibration;
    public GameObject SoundFound;
    public GameObject SoundShake;

    public GameObject ShuffleLetters;

    public GameObject HintThunder;
    public GameObject Hint;
    public GameObject HintJiggle;
    public GameObject AutoShuffle;
    public GameObject WinProgressBar;
    public GameObject LevelIncrement;
    public GameObject Confetti;

    public GameObject TileDrop;
    public GameObject Click;
    public GameObject BonusProgress;
    public GameObject BonusFull;
    public GameObject BonusBurst;
    public GameObject CollectCoin;

    /// <summary>
    /// Ordered clips for letter selection and deselection: element i is used for the (i+1)-th
    /// letter, and the last element covers any higher count.
    /// </summary>
    public GameObject[] LetterSelects;
    public GameObject[] LetterDeselects;

    /// <summary>
    /// Track currently owned by SetCurrentMusicMain; it is null until the first call, which is why
    /// stopping the previous track is guarded.
    /// </summary>
    GameObject currentMusic;

    /// <summary>
    /// Switches to the main track, stopping whatever track was current, then starts it only if it
    /// is not already playing, so repeated calls never restart the music from the beginning.
    /// </summary>
    public void SetCurrentMusicMain()
    {
        if (currentMusic != MusicMain)
        {
            if (currentMusic != null)
            {
                currentMusic.GetComponent<AudioSource>().Stop();
            }

            currentMusic = MusicMain;
        }

        if(!currentMusic.GetComponent<AudioSource>().isPlaying)
        {
            currentMusic.GetComponent<AudioSource>().Play();
        }
    }

    public void SetCurrentMusicGame()
    {
    }

    public void SetCurrentMusicWin()
    {
    }

    public void PlaySoundStart()
    {
        SoundStart.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundWin()
    {
        SoundWin.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundIn()
    {
        SoundIn.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundOut()
    {
        SoundOut.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundRemove()
    {
        SoundRemove.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundVibration()
    {
        SoundVibration.GetComponent<AudioSource>().Play();
    }

    public void PlaySoundFound()
    {
        SoundFound.GetComponent<AudioSource>().Play();

        // Invoke looks the method up by name, so the bonus progress cue follows the found sound
        // 0.2 seconds later; renaming PlayBonusProgress would break this without any compile
        // error.
        Invoke("PlayBonusProgress", 0.2f);
    }

    public void PlaySoundShake()
    {
        SoundShake.GetComponent<AudioSource>().Play();
    }

    public void PlayShuffleLetters()
    {
        ShuffleLetters.GetComponent<AudioSource>().Play();
    }

    public void PlayHintThunder()
    {
        HintThunder.GetComponent<AudioSource>().Play();
    }

    public void PlayHint()
    {
        Hint.GetComponent<AudioSource>().Play();
    }

    public void PlayHintJiggle()
    {
        HintJiggle.GetComponent<AudioSource>().Play();
    }

    public void PlayAutoShuffle()
    {
        AutoShuffle.GetComponent<AudioSource>().Play();
    }

    public void PlayWinProgressBar()
    {
        WinProgressBar.GetComponent<AudioSource>().Play();
    }

    public void PlayLevelIncrement()
    {
        LevelIncrement.GetComponent<AudioSource>().Play();
    }

    public void PlayConfetti()
    {
        Confetti.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Played through the object's TileDrop component; SoundMute and SoundOpen act on that same
    /// object's AudioSource.
    /// </summary>
    public void PlayTileDrop()
    {
        TileDrop.GetComponent<TileDrop>().Play();
    }

    public void PlayClick()
    {
        Click.GetComponent<AudioSource>().Play();
    }

    public void PlayBonusProgress()
    {
        BonusProgress.GetComponent<AudioSource>().Play();
    }

    public void PlayBonusFull()
    {
        BonusFull.GetComponent<AudioSource>().Play();

        // Starts a chain: bonus full now, the burst 1 second later, and the coin sound 0.66
        // seconds after that, so about 1.66 seconds after this call.
        Invoke("PlayBonusBurst", 1f);
    }

    public void PlayBonusBurst()
    {
        BonusBurst.GetComponent<AudioSource>().Play();

        PlayCollectCoin();
    }

    /// <summary>
    /// Only schedules the coin; the actual play happens in PlayCollectCoinNow after 0.66 seconds,
    /// so calling this directly also delays the sound.
    /// </summary>
    public void PlayCollectCoin()
    {
        Invoke("PlayCollectCoinNow", 0.66f);
    }

    public void PlayCollectCoinNow()
    {
        CollectCoin.GetComponent<CollectCoin>().Play();
    }

    public void PlayLetterSelects(int count)
    {
        // count is the number of letters selected, counted from 1, so it becomes a zero-based
        // index. With 4 clips, count 2 plays index 1 and count 7 plays index 3, the last clip.
        count--;

        if (count < LetterSelects.Length)
        {
            LetterSelects[count].GetComponent<AudioSource>().Play();
        }
        else if (count >= LetterSelects.Length)
        {
            // Counts past the end of the array reuse the last clip instead of indexing out of
            // range.
            LetterSelects[LetterSelects.Length - 1].GetComponent<AudioSource>().Play();
        }
    }

    public void PlayLetterDeselects(int count)
    {
        // Same mapping as PlayLetterSelects, applied to the deselect clips.
        count--;

        if (count < LetterDeselects.Length)
        {
            LetterDeselects[count].GetComponent<AudioSource>().Play();
        }
        else if (count >= LetterDeselects.Length)
        {
            LetterDeselects[LetterDeselects.Length - 1].GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Muting leaves playback running, so the current track keeps its position and is heard from
    /// there again once MusicOpen is called.
    /// </summary>
    public void MusicMute()
    {
        MusicMain.GetComponent<AudioSource>().mute = true;
        MusicGame.GetComponent<AudioSource>().mute = true;
        MusicWin.GetComponent<AudioSource>().mute = true;
    }

    public void MusicOpen()
    {
        MusicMain.GetComponent<AudioSource>().mute = false;
        MusicGame.GetComponent<AudioSource>().mute = false;
        MusicWin.GetComponent<AudioSource>().mute = false;
    }

    /// <summary>
    /// Mutes every effect source, including each entry of both letter arrays; the music sources are
    /// untouched and have their own toggle.
    /// </summary>
    public void SoundMute()
    {
        SoundStart.GetComponent<AudioSource>().mute = true;
        SoundWin.GetComponent<AudioSource>().mute = true;
        SoundIn.GetComponent<AudioSource>().mute = true;
        SoundOut.GetComponent<AudioSource>().mute = true;
        SoundRemove.GetComponent<AudioSource>().mute = true;
        SoundVibration.GetComponent<AudioSource>().mute = true;
        SoundFound.GetComponent<AudioSource>().mute = true;
        SoundShake.GetComponent<AudioSource>().mute = true;

        ShuffleLetters.GetComponent<AudioSource>().mute = true;

        HintThunder.GetComponent<AudioSource>().mute = true;
        Hint.GetComponent<AudioSource>().mute = true;
        HintJiggle.GetComponent<AudioSource>().mute = true;
        AutoShuffle.GetComponent<AudioSource>().mute = true;
        WinProgressBar.GetComponent<AudioSource>().mute = true;
        LevelIncrement.GetComponent<AudioSource>().mute = true;
        Confetti.GetComponent<AudioSource>().mute = true;

        TileDrop.GetComponent<AudioSource>().mute = true;
        Click.GetComponent<AudioSource>().mute = true;
        BonusProgress.GetComponent<AudioSource>().mute = true;
        BonusFull.GetComponent<AudioSource>().mute = true;
        BonusBurst.GetComponent<AudioSource>().mute = true;
        CollectCoin.GetComponent<AudioSource>().mute = true;

        foreach (GameObject letterSelect in LetterSelects)
        {
            letterSelect.GetComponent<AudioSource>().mute = true;
        }

        foreach (GameObject letterDeselect in LetterDeselects)
        {
            letterDeselect.GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// Exact inverse of SoundMute; any new effect field has to be added to both lists.
    /// </summary>
    public void SoundOpen()
    {
        SoundStart.GetComponent<AudioSource>().mute = false;
        SoundWin.GetComponent<AudioSource>().mute = false;
        SoundIn.GetComponent<AudioSource>().mute = false;
        SoundOut.GetComponent<AudioSource>().mute = false;
        SoundRemove.GetComponent<AudioSource>().mute = false;
        SoundVibration.GetComponent<AudioSource>().mute = false;
        SoundFound.GetComponent<AudioSource>().mute = false;
        SoundShake.GetComponent<AudioSource>().mute = false;

        ShuffleLetters.GetComponent<AudioSource>().mute = false;

        HintThunder.GetComponent<AudioSource>().mute = false;
        Hint.GetComponent<AudioSource>().mute = false;
        HintJiggle.GetComponent<AudioSource>().mute = false;
        AutoShuffle.GetComponent<AudioSource>().mute = false;
        WinProgressBar.GetComponent<AudioSource>().mute = false;
        LevelIncrement.GetComponent<AudioSource>().mute = false;
        Confetti.GetComponent<AudioSource>().mute = false;

        TileDrop.GetComponent<AudioSource>().mute = false;
        Click.GetComponent<AudioSource>().mute = false;
        BonusProgress.GetComponent<AudioSource>().mute = false;
        BonusFull.GetComponent<AudioSource>().mute = false;
        BonusBurst.GetComponent<AudioSource>().mute = false;
        CollectCoin.GetComponent<AudioSource>().mute = false;

        foreach (GameObject letterSelect in LetterSelects)
        {
            letterSelect.GetComponent<AudioSource>().mute = false;
        }

        foreach (GameObject letterDeselect in LetterDeselects)
        {
            letterDeselect.GetComponent<AudioSource>().mute = false;
        }
    }
}
