/*
 * Plays, through the object's AudioSource, every clip in clips whose name matches; an unknown name
 * plays nothing. Callers go through the static instance, which the first Awake sets.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public static MusicManager instance;
    [SerializeField] private AudioClip[] clips;

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else
            Destroy(gameObject);
    }

    public void Play(string clipName)
    {
        foreach (var clip in clips)
        {
            if (clip.name == clipName)
                GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }
}
