/*
 * Switch variant whose child colliders are tagged TRANSPORT_OPEN2 and whose starting on/off state
 * comes from startToShow in Start. It repeats the base routing to a transporter, ladder or air fan
 * but has no lamp case, so a LUMP setting only plays the animation.
 */
using UnityEngine;

public class PropsOpen2 : PropOpenBase
{
    [HideInInspector]
    public bool show;
    void Start()
    {
        AddTags("TRANSPORT_OPEN2");
        // Start runs after Awake, so the animator cached by the base is already set here.
        OnEventCallBack(startToShow);
    }
    public override void Show()
    {
        show = false;
        animator.Play("Show");
    }
    public override void Hide()
    {
        show = true;
        animator.Play("Hide");
    }
    public override void OnEventCallBack(bool value)
    {
        if (value)
        {
            Show();
        }
        else
        {
            Hide();
        }
        if (openType.Equals(PropsOpenType.TRANS_PORT))
        {
            if (propsTransports != null)
            {
                // A non-empty array takes priority and returns early. Otherwise the single
                // reference is used, or else the first instance found in the scene.
                if (!propsTransports.Length.Equals(0))
                {
                    for (int i = 0; i < propsTransports.Length; i++)
                    {
                        propsTransports[i].OnEventCallBack(value);
                    }
                    return;
                }
            }
            if (propsTransport != null)
            {
                propsTransport.OnEventCallBack(value);
            }
            else
            {
                FindObjectOfType<PropsTransport>().OnEventCallBack(value);
            }
        }
        else if (openType.Equals(PropsOpenType.LADDER))
        {
            if (propsLadders != null)
            {
                if (!propsLadders.Length.Equals(0))
                {
                    for (int i = 0; i < propsLadders.Length; i++)
                    {
                        propsLadders[i].open = value;
                    }
                    return;
                }
            }
            if (propsLadder != null)
            {
                propsLadder.OnEventCallBack(value);
            }
            else
            {
                FindObjectOfType<PropsLadder>().OnEventCallBack(value);
            }
        }
        else if (openType.Equals(PropsOpenType.AIR_FUN))
        {
            if (propsAirFan != null)
            {
                propsAirFan.OnEventCallBack(value);
            }
            else
            {
                FindObjectOfType<PropsAirFan>().OnEventCallBack(value);
            }
        }
    }
}
