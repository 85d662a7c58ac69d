/*
 * Keeps the attached AudioSource in step with the Music preference by polling it every frame, and
 * picks one of three clips at random whenever playback must start.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicPlayer : MonoBehaviour
{
    public AudioClip track1;

    public AudioClip track2;

    public AudioClip track3;

    public virtual void Update()
    {
        // A missing Music key reads as 0, so music stays off until the preference is set.
        if (PlayerPrefs.GetInt("Music") == 0 && audio.isPlaying) {
            audio.Stop();
        }

        // This also fires after a clip ends, so while music is on a new random track follows each
        // finished one.
        if (PlayerPrefs.GetInt("Music") != 0 && !audio.isPlaying) {
            ChooseTrack();
            audio.Play();
        }
    }

    private void ChooseTrack()
    {
        var random = UnityEngine.Random.value;
        // The two cut points split the range into thirds, giving each track about equal odds.
        if (random < 0.33333334f) {
            audio.clip = track1;
        } else if (random < 0.6666667f) {
            audio.clip = track2;
        } else {
            audio.clip = track3;
        }
    }

    public virtual void OnApplicationQuit()
    {
        audio.Stop();
        UnityEngine.Object.Destroy(gameObject);
    }
}
