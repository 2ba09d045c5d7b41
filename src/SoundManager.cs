/*
 * PlaySound maps an integer ID to a clip, an AudioSource channel, a start delay, looping and
 * volume, and starts it through the PlaySoundWithDelay coroutine, or stops a channel for IDs 11,
 * 37 and 38. PlayMusic does the same for the two music clips on MusicAudioSource. The Start and
 * Stop methods write the MusicStatus and SoundStatus PlayerPrefs flags as 0 or 1. The object
 * survives scene loads, and other scripts such as LetterTyping locate it with FindObjectOfType and
 * pass IDs in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundManager : MonoBehaviour
{
    public enum AudioIndex { MainMenuMusic = 0, ButtonClick = 0, CarCrash = 5, Car = 6 }

    public AudioClip DogAttack1Sound, DogAttack2Sound, levelSuccessSound, levelFailSound,levelFail2Sound,
                     DogRunningSound, DogWalkSound, DogGotHitSound, DogJumpSound, DogdeathSound, 
                     LevelUp, DogPuppiesSound,DogMeetfriendSound,buttonClickSound , 
                     HenDyingSound, RabbitDyingSound, SheepDyingSound, StagDyingSound, ZebraDyingSound, CowDyingSound, CrocoDileDyingSound,
                     BearDyingSound, FoxDyingSound, WolfDyingSound, LionDyingSound, ElephantDyingSound, PnatherDyingSound, RhinoDyingSound,
                       CowAttackSound, CrocoDileAttackSound, BearAttackSound, FoxAttackSound, WolfAttackSound, LionAttackSound, ElephantAttackSound,
                        PnatherAttackSound, RhinoAttackSound , Rain,Drinking,Eating, DerCutScene,TypingSound;

    public AudioClip menuMusic, gamePlayMusic;

    /// <summary>
    /// Separate sources let sounds on different channels overlap; a new clip on the same source
    /// replaces whatever that source was playing, since Play restarts it with the new clip.
    /// </summary>
    public AudioSource SoundAudioSource,SoundAudioSourceAnimal,SoundAudioHit1,SoundAudioHit2,SoundAudioGotHit,SoundAudioDeath,SoundJump;
    public AudioSource MusicAudioSource;

    /// <summary>
    /// Hold the two most recent IDs passed to PlaySound while sound is enabled, including stop IDs
    /// and IDs with no case.
    /// </summary>
    public int mSoundPreviousID = 0, mSoundCurrentID = 0;
    bool isTimeStopped = false;
    bool isTimeStarted = false;

    void Start()
    {
        // Keeps this object and its sources alive across scene loads, so later scenes reach the
        // same manager.
        DontDestroyOnLoad(gameObject);
        PlayerPrefs.Save();
    }

    public void PlaySound(int pSoundID)
    {
        // While Constant.GetSoundStatus() returns true, no ID is played, stopped or recorded.
        if (Constant.GetSoundStatus()) return;
        
        mSoundPreviousID = mSoundCurrentID;
        mSoundCurrentID = pSoundID;

        // IDs outside 0 to 44 fall to the default and do nothing.
        switch (pSoundID)
        {
            case 0:
                isTimeStarted = true;
                // Case 0 and most others below also play on SoundAudioSource, so any of them
                // replaces a loop running there, such as running (6) or walking (7).
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, buttonClickSound, 0, false, 0.5f));
                break;
            case 1:
                // Cases 1, 6, 7 and 12 pass true for looping, so these clips repeat until the
                // source is stopped (ID 11) or given another clip.
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, levelSuccessSound, 0, true, 1f));
                break;
            case 2:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, levelFailSound, 0, false, 1f));
                break;
            case 3:
                StartCoroutine(PlaySoundWithDelay(SoundAudioHit1, DogAttack1Sound, 0, false, 0.6f));
                break;
            case 4:
                StartCoroutine(PlaySoundWithDelay(SoundAudioHit2, DogAttack2Sound,  0, false, 0.6f));
                break;
            case 5:
                StartCoroutine(PlaySoundWithDelay(SoundAudioGotHit, DogGotHitSound,  0, false, 0.6f));
                break;
            case 6:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, DogRunningSound,  0, true, 0.6f));
                break;
            case 7:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource,DogWalkSound,  0, true,0.6f));
                break;
            case 8:
                StartCoroutine(PlaySoundWithDelay(SoundJump, DogJumpSound,  0, false, 1f));
                break;
            case 9:
                StartCoroutine(PlaySoundWithDelay(SoundAudioDeath, DogdeathSound,  0, false, 1f));
                break;
            case 10:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, LevelUp,  0, false, 1f));
                break;
            case 11:
                // Stops SoundAudioSource, which halts any looping clip started by IDs 1, 6, 7 or
                // 12.
                SoundAudioSource.GetComponent<AudioSource>().Stop();
                break;
            case 12:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource,LevelUp, 0,true , 1f));
                break;
            case 13:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, DogMeetfriendSound, 0, false, 1f));
                break;
            case 14:
                // IDs 14 to 36 share SoundAudioSourceAnimal, so an animal's dying or attack sound
                // cuts off any earlier one still playing there.
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, HenDyingSound, 0, false, 1f));
              
                break;
            case 15:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, RabbitDyingSound, 0, false, 1f));
               
                break;
            case 16:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, SheepDyingSound, 0, false, 1f));
                
                break;
            case 17:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, StagDyingSound, 0, false, 1f));
                break;
            case 18:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, ZebraDyingSound, 0, false, 1f));
                break;
            case 19:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, CowDyingSound, 0, false, 1f));
               
                break;
            case 20:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, CrocoDileDyingSound, 0, false, 1f));
               
                break;
            case 21:
               
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, BearDyingSound, 0, false, 1f));
                break;
            case 22:
               
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, FoxDyingSound, 0, false,1f));
                break;
            case 23:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, WolfDyingSound, 0, false, 1f));
                break;
            case 24:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, LionDyingSound, 0, false, 1f));
               
                break;
            case 25:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, ElephantDyingSound, 0, false, 1f));
                break;
            case 26:
               
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, PnatherDyingSound, 0, false, 1f));
                break;
            case 27:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, RhinoDyingSound, 0, false, 1f));
                break;
            case 28:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, CowAttackSound, 0, false, 1f));
              
                break;
            case 29:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, CrocoDileAttackSound, 0, false, 1f));
                break;
            case 30:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, BearAttackSound, 0, false, 1f));
                break;
            case 31:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, FoxAttackSound, 0, false, 1f));
                break;
            case 32:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, WolfAttackSound, 0, false, 1f));
                break;
            case 33:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, LionAttackSound, 0, false, 1f));
                break;
            case 34:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, ElephantAttackSound, 0, false, 1f));
                break;
            case 35:    
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, PnatherAttackSound, 0, false, 1f));
                break;
            case 36:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSourceAnimal, RhinoAttackSound, 0,false , 1f));
                break;
            case 37:
                // Stops the animal channel; ID 38 below stops the death channel.
                SoundAudioSourceAnimal.GetComponent<AudioSource>().Stop();
                break;
            case 38:
                SoundAudioDeath.GetComponent<AudioSource>().Stop();
                break;
            case 39:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, levelFail2Sound, 0, false, 1f));
          break;
            case 40:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, Rain, 0, false, 1f));
                break;
            case 41:
                // IDs 41, 42 and 43 are the only cases with a start delay: 2 s, 1.5 s and 1 s.
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, Drinking, 2, false, 1f));
                break; 
            case 42:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, Eating, 1.5f, false, 1f));
                break;
            case 43:
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, DerCutScene, 1f, false, 1f));
                break;
            case 44:
                // Requested once per typed character by LetterTyping, each call restarts
                // TypingSound on the shared source at half volume.
                StartCoroutine(PlaySoundWithDelay(SoundAudioSource, TypingSound, 0f, false, 0.5f));
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only IDs 0 (menu) and 1 (gameplay) do anything; both unmute the source and set full volume
    /// before playing, and unlike PlaySound this skips the sound status check. Looping is left as
    /// set on the source.
    /// </summary>
    public void PlayMusic(int pMusicID)
    {
        switch (pMusicID)
        {
            case 0:
                MusicAudioSource.GetComponent<AudioSource>().mute = false;
                MusicAudioSource.GetComponent<AudioSource>().volume = 1f;
                MusicAudioSource.GetComponent<AudioSource>().clip = menuMusic;
                MusicAudioSource.GetComponent<AudioSource>().Play();
                break;
            case 1:
                MusicAudioSource.GetComponent<AudioSource>().mute = false;
                MusicAudioSource.GetComponent<AudioSource>().volume = 1f;
                MusicAudioSource.GetComponent<AudioSource>().clip = gamePlayMusic;
                MusicAudioSource.GetComponent<AudioSource>().Play();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only records MusicStatus as 1 and saves; the music source is not touched here.
    /// </summary>
    public void StopMusic()
    {
        PlayerPrefs.SetInt("MusicStatus", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Records SoundStatus as 1; no source is stopped here.
    /// </summary>
    public void StopSound()
    {
        PlayerPrefs.SetInt("SoundStatus", 1);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// Resumes the music source with whatever clip it last held and records MusicStatus as 0.
    /// </summary>
    public void StartMusic()
    {
        MusicAudioSource.GetComponent<AudioSource>().Play();
        PlayerPrefs.SetInt("MusicStatus", 0);
        PlayerPrefs.Save();
    }

    public void StartSound()
    {
        PlayerPrefs.SetInt("SoundStatus", 0);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// WaitForSeconds counts scaled time, so a nonzero pDelay stretches when Time.timeScale is
    /// lowered, as LetterTyping does when its text finishes; with pDelay 0 the clip still starts on
    /// a later frame, not within the calling PlaySound.
    /// </summary>
    IEnumerator PlaySoundWithDelay(AudioSource Sound, AudioClip pSound, float pDelay, bool pLooped, float pVolume)
    {
        yield return new WaitForSeconds(pDelay);
        Sound.GetComponent<AudioSource>().clip = pSound;
        Sound.GetComponent<AudioSource>().loop = pLooped;
        Sound.GetComponent<AudioSource>().volume = pVolume;
        // Play restarts the source from the beginning with the clip, loop flag and volume set
        // above.
        Sound.GetComponent<AudioSource>().Play();
    }

    /// <summary>
    /// Only saves PlayerPrefs; no volume value is changed here.
    /// </summary>
    public void changeVolume()
    {
        PlayerPrefs.Save();
    }
}
