/*
 * Switch variant that only tags its child colliders TRANSPORT_OPEN3 in Start; all routing comes
 * from PropOpenBase.
 */
using UnityEngine;

public class PropsOpen3 : PropOpenBase
{
    public bool isCountDown;
    void Start()
    {
        AddTags("TRANSPORT_OPEN3");
    }
}
