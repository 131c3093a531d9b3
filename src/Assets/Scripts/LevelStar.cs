/*
 * Times the current level in whole seconds, shown as mm : ss, and turns the elapsed time into a
 * one-to-three star rating at the end. The timer starts on the first call to OnStartTimeCount and
 * stops at 3600 seconds, on GmOvStart or when the object is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelStar : MonoBehaviour
{
    public Sprite[] sprites;
    GameUI gameUI;
    public Text curText;
    public Image curStar;
    public Text overText;

    public int curTime;

    [HideInInspector]
    public bool onStart;

    public void OnStartTimeCount()
    {
        if (!onStart)
        {
            StartCount();
        }
      
    }
    private void Awake()
    {
        gameUI = GetComponent<GameUI>();
    }

    private void Start()
    {
        onStart = false;
        curTime = 0;
        curText.text = "00 : 00";
    }


    public void StartCount()
    {
        onStart = true;
        StartCoroutine(TimeCount());
    }

    IEnumerator TimeCount()
    {
        while (curTime<3600)
        {
            yield return new WaitForSeconds(1);
            curTime++;
            int m = curTime / 60;
            // For example, 125 s gives m 2 and s 5, displayed as 02 : 05.
            int s = curTime - m * 60;
            curText.text = m.ToString("00")+" : "+s.ToString("00");
        }
    }

    public void GmOvStart()
    {
        StopAllCoroutines();
        int curindex = 0;
        // Under 60 s earns 3 stars, 60–119 s earns 2, and anything longer earns 1; for example, 95
        // s selects sprites[1] and 2 stars.
        if (curTime<60)
        {
            curStar.overrideSprite = sprites[2];
            curindex = 3;
        }
        else if(curTime >= 60&&curTime< 120){
            curStar.overrideSprite = sprites[1];
            curindex = 2;
        }
        else
        {
            curStar.overrideSprite = sprites[0];
            curindex = 1;
        }

        overText.text = curText.text;

        // Only a better rating is saved, so a slower replay keeps the earlier stars.
        if (DataManager.Instance.GetcurlvlStar(gameUI.curLvl)<curindex)
        {
            DataManager.Instance.saveCurlvlStar(gameUI.curLvl, curindex);
        }

    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
