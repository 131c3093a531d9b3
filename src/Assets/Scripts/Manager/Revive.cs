/*
 * Runs the revive countdown. StartCurRevive restarts a coroutine that lowers the shown number once
 * per second, reveals the give-up button at 5 and calls GiveUp at 0. ReviveByAd goes through
 * SDKManager.OnADClick, whose callback stops the countdown, hides the panel, puts curPlayer back
 * at LastPOS and clears isDie. GiveUp instead hides the panel and reports a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Revive : MonoBehaviour
{
    GameUI gameUI;
    public Transform TimeCount;

    public Text LastCount;
    private int lastCount;
    public Button GiveUpBtn;

    void Awake()
    {
        gameUI = GetComponent<GameUI>();
    }
    void Update()
    {
        if(TimeCount.gameObject.activeInHierarchy)
        {
            TimeCount.Rotate(new Vector3(0,0,Time.deltaTime * 100));
        }
    }
    public void StartCurRevive()
    {
        StopAllCoroutines();
        StartCoroutine(StartCount());
    }
    /// <summary>
    /// 放弃按钮触发广告
    /// </summary>
    public void GiveUpAd()
    {
        SDKManager.Instance.AdShowRequest_Unity(ADSort.IMAGE,1);
    }
    IEnumerator StartCount()
    {
        lastCount = 9;
        LastCount.text = lastCount.ToString();

        // The decrement comes before the wait, so 9 is replaced by 8 in the same frame. The later
        // numbers follow a second apart, and GiveUp fires as soon as 0 is shown.
        while (lastCount > 0)
        {
            lastCount--;
            LastCount.text = lastCount.ToString();
            if (lastCount <= 5)
            {
                GiveUpBtn.gameObject.SetActive(true);
            }

            if (lastCount <= 0)
            {
                GiveUp();
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public void ReviveByAd()
    {
        SDKManager.Instance.OnADClick(ReviveByAdCallBack);
    }
    public void ReviveByAdCallBack()
    {
        StopAllCoroutines();
        gameUI.Revive.SetActive(false);
        gameUI.curPlayer.transform.position = new Vector2(gameUI.curPlayer.LastPOS.x, gameUI.curPlayer.LastPOS.y);
        gameUI.curPlayer.isDie = false;
        GetComponent<LevelStar>().StartCount();
    }

    public void GiveUp()
    {
        StopAllCoroutines();
        gameUI.Revive.SetActive(false);
        gameUI.OnLose();
    }
}
