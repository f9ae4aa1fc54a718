using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the scene's music while the saved music setting is on.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class AudioController : MonoBehaviour
{
    [SerializeField] private float fadeDuration = 1f;

    private AudioSource music;
    private float initialVolume;

    private void Awake()
    {
        music = GetComponent<AudioSource>();
        initialVolume = music.volume;
    }

    private void Start()
    {
        ChangeAudio();
    }

    public void ChangeAudio()
    {
        if (FindObjectOfType<SingletonGameManager>().levelProgressInstance.currentMusicStatus == MusicStatus.MUSIC_ON)
        {
            music.mute = false;
            music.volume = initialVolume;
            if (!music.isPlaying)
            {
                music.Play();
            }
        }
        else
        {
            music.mute = true;
        }
    }

    public IEnumerator FadeAudio()
    {
        while (music.volume > 0)
        {
            music.volume = Mathf.Clamp01(music.volume - initialVolume * Time.deltaTime / fadeDuration);
            yield return null;
        }
        music.Stop();
    }
}
