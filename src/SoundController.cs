/*
 * Plays menu music, in-game music and short sound effects through the single AudioSource on this
 * GameObject, which persists across scene loads. Effects are gated by Constants.isSoundOn and
 * played with PlayOneShot, so they never replace the source's current clip. Music and the
 * level-end jingles are gated by Constants.isMusicOn and swap the source's clip instead.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
  public AudioClip menu_music_clip;
  public AudioClip ingame_music_clip;
  public AudioClip btn_sound_clip;
  public AudioClip animationBgSound;
  public AudioClip level_complete;
  public AudioClip game_over;
  public AudioClip greenRing;
  public AudioClip carCrash;
  public AudioClip starsCollect;
  public AudioClip[] GreetingSoundsList;
  public AudioClip[] CrashSoundsList;
  public AudioClip[] TrafficSoundsList;
  public AudioClip[] DialogSoundsList;

  /// <summary>
  /// The flag is static, so every instance shares it. The first instance to wake keeps itself alive
  /// across scenes, and any later copy destroys itself.
  /// </summary>
  static bool objCreated = false;

  void Awake()
  {
    if (!objCreated)
    {
      DontDestroyOnLoad(this.gameObject);
      objCreated = true;
    }
    else
    {
      // Destroy takes effect at the end of the frame, so a duplicate still applies the listener
      // settings below.
      Destroy(this.gameObject);
    }
    AudioListener.pause = false;
    AudioListener.volume = 1f;
  }
  public void GreetingSound()
  {
    if (Constants.isSoundOn())
    {
      // The int overload of Random.Range excludes its maximum, so beep falls between 0 and Length
      // - 1. An empty list gives 0, and indexing it then throws.
      int beep = Random.Range(0, GreetingSoundsList.Length);
      GetComponent<AudioSource>().PlayOneShot(GreetingSoundsList[beep], 1f);
    }
  }
  public void CrashSound()
  {
    if (Constants.isSoundOn())
    {
      int beep = Random.Range(0, CrashSoundsList.Length);
      GetComponent<AudioSource>().PlayOneShot(CrashSoundsList[beep], 1f);
    }
  }
  public void TrafficSound()
  {
    if (Constants.isSoundOn())
    {
      int beep = Random.Range(0, TrafficSoundsList.Length);
      GetComponent<AudioSource>().PlayOneShot(TrafficSoundsList[beep], 1f);
    }
  }
  public void MenuMusicPlay()
  {
    if (Constants.isMusicOn())
    {
      // Replacing the clip and calling Play cuts off whatever music track was playing.
      gameObject.GetComponent<AudioSource>().clip = menu_music_clip;
      GetComponent<AudioSource>().loop = true;
      GetComponent<AudioSource>().Play();
    }
  }
  public void PlayAnimationSound()
  {
    if (Constants.isMusicOn())
    {
      gameObject.GetComponent<AudioSource>().clip = animationBgSound;
      GetComponent<AudioSource>().loop = true;
      GetComponent<AudioSource>().Play();
    }
  }
  public void DialogSound()
  {
    if (Constants.isSoundOn())
    {
      int beep = Random.Range(0, DialogSoundsList.Length);
      GetComponent<AudioSource>().PlayOneShot(DialogSoundsList[beep], 1f);
    }
  }
  public void IngameMusicPlay()
  {
    if (Constants.isMusicOn())
    {
      gameObject.GetComponent<AudioSource>().clip = ingame_music_clip;
      GetComponent<AudioSource>().loop = true;
      GetComponent<AudioSource>().Play();
    }
  }
  public void StopMusicCheck()
  {
    if (Constants.isMusicOn())
    {
      // This restarts the menu music from its beginning, even if it was already playing, because
      // Play restarts the assigned clip.
      MenuMusicPlay();
    }
    else
    {
      GetComponent<AudioSource>().Stop();
    }
  }
  public void ButtonSoundPlay()
  {

    if (Constants.isSoundOn())
    {
      GetComponent<AudioSource>().PlayOneShot(btn_sound_clip, 1f);
    }

  }
  public void StarsSoundPlay()
  {
    if (Constants.isSoundOn())
    {
      GetComponent<AudioSource>().PlayOneShot(starsCollect, 1f);
    }
  }
  public void GreenRingSoundPlay()
  {
    if (Constants.isSoundOn())
    {
      GetComponent<AudioSource>().PlayOneShot(greenRing, 1f);
    }

  }
  public void CarCrashSoundPlay()
  {
    if (Constants.isSoundOn())
    {
      GetComponent<AudioSource>().PlayOneShot(carCrash, 1f);
    }
  }
  public void LevelCompleteSound()
  {

    if (Constants.isMusicOn())
    {
      gameObject.GetComponent<AudioSource>().clip = level_complete;
      GetComponent<AudioSource>().Play();
      // Looping stays off after this, until a music method sets it back.
      gameObject.GetComponent<AudioSource>().loop = false;
    }

  }
  public void GameOverSound()
  {
    if (Constants.isMusicOn())
    {
      gameObject.GetComponent<AudioSource>().clip = game_over;
      GetComponent<AudioSource>().Play();
      gameObject.GetComponent<AudioSource>().loop = false;
    }
  }
}
