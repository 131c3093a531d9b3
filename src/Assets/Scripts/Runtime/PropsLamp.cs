/*
 * Runs a timed effect on a true callback. It shows the sprite object, activates the collider
 * object after 1 second and hides the sprite after 1.5 seconds. A false callback hides the sprite
 * at once and leaves the collider as it is.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PropsLamp : MonoBehaviour
{
    public SpriteRenderer spriteRenderer;
    public Collider2D collider2;
    public void OnEventCallBack(bool value)
    {
        if (value)
        {
            spriteRenderer.gameObject.SetActive(true);
            StartCoroutine(HideEffect());
            StartCoroutine(ShowEffect());
        }
        else
        {
            spriteRenderer.gameObject.SetActive(false);
        }
    }

    private void OnDisable()
    {
        StopCoroutine(HideEffect());
        StopCoroutine(ShowEffect());
    }
    IEnumerator HideEffect()
    {
        yield return new WaitForSeconds(1.5f);
        // Checks the references after the wait, since the objects may be gone by then.
        if (spriteRenderer)
        {
            spriteRenderer.gameObject.SetActive(false);
        }
    }
    IEnumerator ShowEffect()
    {
        yield return new WaitForSeconds(1f);
        if (collider2)
        {
            collider2.gameObject.SetActive(true);
        }
    }
}
