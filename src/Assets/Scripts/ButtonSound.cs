/*
 * Plays the configured sound through SoundManager whenever the Button on this GameObject is
 * clicked; without a Button it only logs an error.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ButtonSound : MonoBehaviour
{
    public SoundType soundType;
    private void Start()
    {
        if (GetComponent<Button>())
        {
            GetComponent<Button>().onClick.AddListener(()=> {
                SoundManager.Instance.overridePlayOneShot(soundType);
            });
        }
        else
        {
            Debug.LogError(this.gameObject.name + "Current Button is null,Please check !");
        }
       
    }
}
