/*
 * Sets up the main menu: it refills lives once per calendar day, wires the start, mute and life
 * buttons, and shows the current life count. DataManager refreshes that count after lives are
 * spent or added.
 */
using UnityEngine;
using UnityEngine.UI;


public class MainScence : MonoBehaviour
{
    public Button startGame;
    public Button audioMute;
    public Button clickLife;
    public Text lifetext;
    public GameObject LifeShop;
    public GameObject LevelSelect;
   

    private void Start()
    {
        if (!DataManager.Instance.iscurDay)
        {
            // The daily refill tops lives up to 60 but never lowers a higher count, so 90 stays
            // 90.
            if (DataManager.Instance.curLife < 60)
            {
                DataManager.Instance.curLife = 60;
            }

            DataManager.Instance.iscurDay = true;
           
        }

        AddButtonClick();
        UpdateLifeText();
    }


    private void AddButtonClick()
    {
        startGame.onClick.AddListener(()=> {

            OpenLevelSelect();
        
        });
        // Syncs the mute icon with the current sound state before any click.
        SoundManager.Instance.UpdateStatus(audioMute.GetComponent<Image>());
        audioMute.onClick.AddListener(()=> {
            SoundManager.Instance.ChangeStatus(audioMute.GetComponent<Image>());
            SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE, 2, "");
        });
        clickLife.onClick.AddListener(()=> {

            OpenLifeShop();
        });
    }

    public void OpenLifeShop()
    {
        LifeShop.SetActive(true);      
        
    }
    public void OpenLevelSelect()
    {
        LevelSelect.SetActive(true);
    }
    public void UpdateLifeText()
    {
        lifetext.text = DataManager.Instance.curLife.ToString();
    }
}
