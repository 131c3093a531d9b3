/*
 * Keeps one persistent AudioSource for music and plays effects through it. The mute flag is stored
 * in PlayerPrefs under musicKey (1 means muted, 0 or absent means audible), so it lasts across
 * restarts. ChangeStatus flips the flag, applies it to the source and can also swap a button
 * sprite. overridePlayOneShot indexes audioClips by SoundType, so the array order must follow the
 * enum.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    //单例模式
    private static SoundManager instance;
    private SoundManager() { }
    public static SoundManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new SoundManager();
            }
            return instance;
        }
    }
    //PlayerPrefs key
    const string musicKey = "musicKey";
    //音效
    public AudioClip[] audioClips;

    //音乐控制
    public Sprite[] MusicButton;

    //AudioSource 
    AudioSource audioSource;

    //Awake
    void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A duplicate from a reloaded scene is removed at once, so the first instance's music
            // keeps playing without restarting.
            DestroyImmediate(gameObject);
        }
    }
    public bool mute
    {
        get
        {
            if (PlayerPrefs.GetInt(musicKey, 0) == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt(musicKey, 1);
            }
            else
            {
                PlayerPrefs.SetInt(musicKey, 0);
            }
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.Play();
        UpdateStatus();
    }
    public void ChangeStatus(Image image=null)
    {
        mute = !mute;
        if (image != null)
        {
            UpdateStatus(image);
        }
        UpdateStatus();
    }
    void UpdateStatus()
    {
        if (mute)
        {
            audioSource.mute = true;
        }
        else
        {
            audioSource.mute = false;
        }
    }
    public void UpdateStatus(Image image)
    {
        if (mute)
        {
            // MusicButton[1] is the muted sprite and MusicButton[0] the audible one.
            image.sprite = MusicButton[1];
        }
        else
        {
            image.sprite = MusicButton[0];
        }
    }
    public void overridePlayOneShot(SoundType soundType)
    {
        // Checks the source rather than PlayerPrefs, so it follows the state that UpdateStatus
        // last applied.
        if (!audioSource.mute)
        {
            audioSource.PlayOneShot(audioClips[(int)soundType]);
        }
    }
}
