/*
 * Keeps one lazily created instance with its own AudioSource, kept across scene loads. PlayOneShot
 * loads a clip by name through Resources, where RegisterPrefabs registers one clip per ES_ sound,
 * and StopOneShot stops the source.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;

    private AudioSource m_Source;

    public static AudioManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AudioManager", typeof(AudioSource)).AddComponent<AudioManager>();
                _instance.m_Source = _instance.GetComponent<AudioSource>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    public void PlayOneShot(string name)
    {
        m_Source.PlayOneShot(Resources.Load(name) as AudioClip);
    }

    public void StopOneShot()
    {
        m_Source.Stop();
    }
}
