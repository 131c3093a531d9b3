/*
 * Base for switch objects that turn a linked prop on or off. OnEventCallBack plays the switch's
 * own Show or Hide animation, then passes the same on/off value to the target chosen by openType:
 * a transporter, ladder, air fan or lamp. Subclasses tag their child colliders in Start through
 * AddTags, so objects that trigger the switch can recognise it by tag.
 */
using UnityEngine;

public class PropOpenBase : MonoBehaviour
{
    public enum PropsOpenType
    {
        TRANS_PORT,
        LADDER,
        AIR_FUN,
        LUMP
    }
    public PropsOpenType openType;
    public PropsTransport propsTransport;
    public PropsLadder propsLadder;
    public PropsAirFan propsAirFan;
    public PropsLamp propsLamp;
    public PropsLadder[] propsLadders;
    public PropsTransport[] propsTransports;
    public bool startToShow;
    [HideInInspector]
    public Animator animator;
    [HideInInspector]
    public Collider2D[] collider2Ds;
    public void Awake()
    {
        // Show and Hide skip the animation when no Animator is attached.
        animator = GetComponent<Animator>();
    }
    public virtual void Show()
    {
        if (animator)
        {
            animator.Play("Show");
        }
    }
    public virtual void Hide()
    {
        if (animator)
        {
            animator.Play("Hide");
        }
    }
    public virtual void AddTags(string tag)
    {
        // GetComponentsInChildren also returns this object's own colliders, so the switch body
        // itself gets the tag too.
        collider2Ds = GetComponentsInChildren<Collider2D>();
        if (collider2Ds == null) return;
        if (collider2Ds.Length.Equals(0)) return;
        for (int i = 0; i < collider2Ds.Length; i++)
        {
            collider2Ds[i].tag = tag;
        }
    }
    public virtual void OnEventCallBack(bool value)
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
            // A non-empty array takes priority over the single reference. Every element is
            // switched, and the method returns before the single field or the scene search is
            // reached.
            if (propsTransports != null)
            {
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
                // With no reference set, the first PropsTransport found in the scene gets the
                // value. The same fallback applies to each type below.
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
                        // Setting open directly does what PropsLadder.OnEventCallBack does, so
                        // each ladder starts moving on its next LateUpdate.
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
        else if (openType.Equals(PropsOpenType.LUMP))
        {
            if (propsLamp != null)
            {
                propsLamp.OnEventCallBack(value);
            }
            else
            {
                FindObjectOfType<PropsLamp>().OnEventCallBack(value);
            }
        }
    }
}
