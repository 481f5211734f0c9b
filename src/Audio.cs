/*
 * Wraps one 3D sound emitter: the constructor makes a child object under the manager's transform
 * with its own AudioSource and linear rolloff. playAudioClip moves that object to a position,
 * plays a clip and keeps available false until the clip's length has passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audio
{
    private AudioManager _manager;
    public AudioSource audioSource;
    public GameObject audioGameObject;

    public bool available = true;

    public Audio(AudioManager mgr)
    {
        _manager = mgr;
        audioGameObject = new GameObject();
        audioGameObject.name = "3D_Audio";
        audioGameObject.transform.parent = mgr.transform;
        audioSource = audioGameObject.AddComponent<AudioSource>();
        audioSource.rolloffMode = AudioRolloffMode.Linear;
    }

    public void stop()
    {
        audioSource.Stop();
    }

    public bool loop
    {
        set
        {
            audioSource.loop = value;
        }
    }

    /// <summary>
    /// Only takes effect when started with StartCoroutine. Calling stop does not end the wait, so
    /// available stays false for the full clip length.
    /// </summary>
    public System.Collections.IEnumerator playAudioClip(AudioClip audioClip, float volume, float pitch,Vector3 position)
    {


        audioGameObject.transform.position = position;
        audioSource.clip = audioClip;
        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.Play();

        available = false;

        yield return new WaitForSeconds(audioSource.clip.length);

        available = true;
    }

}
