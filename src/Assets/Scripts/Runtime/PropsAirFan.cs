/*
 * Air fan prop with a ten-second countdown. While startCount is set, Update subtracts the frame
 * time, and at zero it hides the fan and clears the countdown.
 */
using UnityEngine;

public class PropsAirFan : PropsBase
{
    [HideInInspector]
    public float timeCount=10;
    [HideInInspector]
    public bool startCount;
    private Animator animator;
    void Awake()
    {
        // This Awake hides the base one, so calling base.Awake keeps PropsBase tagging the child
        // colliders.
        base.Awake();
        animator = GetComponent<Animator>();
    }
    public void Show()
    {
        animator.Play("Show");
    }
    public void Hide()
    {
        animator.Play("Hide");
    }
    void Update()
    {
        if (!startCount) return;
        timeCount -= Time.deltaTime;
        if (timeCount <= 0)
        {
            Hide();
            ResetCountTime();
        }
    }
    public void StartCountTime()
    {
        startCount = true;
        timeCount = 10;
    }
    public void ResetCountTime()
    {
        timeCount = 10;
        startCount = false;
        Hide();
    }
    /// <summary>
    /// True only plays Show. False also stops any running countdown before hiding.
    /// </summary>
    public void OnEventCallBack(bool value)
    {
        if (value)
        {
            Show();
        }
        else
        {
            ResetCountTime();
        }
    }
}
