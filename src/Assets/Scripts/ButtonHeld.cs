/*
 * Tracks a UI button's press state for other scripts to poll: a press sets DOWN and starts a 0.3 s
 * countdown in Update that turns it into HELD, and release resets it to NONE.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonHeld : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public ButtonType buttonType;
    private float timeToHeld = 0.3f;
    private bool isCount;
  
    void Update()
    {
        if (isCount)
        {
            timeToHeld -= Time.deltaTime;
            if (timeToHeld < 0)
            {
                timeToHeld = 0;
                // GameUI may also set HELD directly after its first step.
                buttonType = ButtonType.HELD;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        timeToHeld = 0.3f;
        isCount = true;
        buttonType = ButtonType.DOWN;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        timeToHeld = 0.3f;
        isCount = false;
        buttonType = ButtonType.NONE;
    }
}
