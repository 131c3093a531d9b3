/*
 * Transporter prop with two linked pairs of points. OnTransport maps an entry collider to its
 * exit, and OnEventCallBack turns the colliders and two visual objects on or off. StartCountTime
 * switches it on for ten seconds, after which Update switches it off.
 */
using UnityEngine;

public class PropsTransport : PropsBase
{
    [HideInInspector]
    public float timeCount=10;
    [HideInInspector]
    public bool startCount;
    public Transform pos1;
    public Transform pos2;
    public Transform pos3;
    public Transform pos4;
    public GameObject obj1;
    public GameObject obj2;
    public float giveVec;
    public float GiveVec
    {
        get
        {
            // Values of zero or below fall back to 2, e.g. 0 gives 2 and 3.5 gives 3.5.
            if(giveVec<=0)
            {
                return 2;
            }
            else
            {
                return giveVec;
            }
        }
    }
    public Vector3 OnTransport(GameObject obj)
    {
        // Entry colliders are matched by GameObject name: 1 exits at pos2, 2 at pos1, 3 at pos4
        // and 4 at pos3. Any other name returns the world origin.
        if (obj.name.Equals("1"))
        {
            return pos2.position;
        }
        else if (obj.name.Equals("2"))
        {
            return pos1.position;
        }
        else if (obj.name.Equals("3"))
        {
            return pos4.position;
        }
        else if (obj.name.Equals("4"))
        {
            return pos3.position;
        }
        else
        {
            return new Vector3(0, 0);
        }
    }
    public void OnEventCallBack(bool value)
    {
        isCollider2DEnable(value);
        obj1.SetActive(value);
        obj2.SetActive(value);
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
