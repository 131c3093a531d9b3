/*
 * Moving ladder platform. LateUpdate slides curObj toward endPos while open is true and back
 * toward startPos otherwise. StartCountTime opens it for ten seconds, after which Update closes it
 * and clears the countdown.
 */
using UnityEngine;

public class PropsLadder : MonoBehaviour
{
    [HideInInspector]
    public float timeCount=10;
    [HideInInspector]
    public bool startCount;
    public Transform startPos;
    public Transform endPos;
    public Transform curObj;
    [HideInInspector]
    public bool open;
    public float smooth;
    void LateUpdate()
    {
        if (open)
        {
            if (curObj.position != endPos.position)
            {
                // MoveTowards never overshoots, so curObj moves smooth units per second. For
                // example, smooth 2 across a 4-unit gap arrives in 2 seconds.
                curObj.transform.position = Vector3.MoveTowards(curObj.transform.position, endPos.position, Time.deltaTime * smooth);
            }
        }
        else
        {
            if (curObj.position != startPos.position)
            {
                curObj.transform.position = Vector3.MoveTowards(curObj.transform.position, startPos.position, Time.deltaTime * smooth);
            }
        }
    }
    public void OnEventCallBack(bool value)
    {
        // This only sets the flag; the movement follows in LateUpdate.
        open = value;
    }
    void Update()
    {
        if (!startCount) return;
        timeCount -= Time.deltaTime;
        if (timeCount <= 0)
        {
            OnEventCallBack(false);
            ResetCountTime();
        }
    }
    public void StartCountTime()
    {
        startCount = true;
        timeCount = 10;
        OnEventCallBack(true);
    }
    public void ResetCountTime()
    {
        timeCount = 10;
        startCount = false;
        OnEventCallBack(false);
    }
}
