/*
 * Shows a short-lived message: ShowMessage clones curTips under the canvas on top of its siblings,
 * sets its Text, and a coroutine destroys the clone after 0.7 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowTips : MonoBehaviour
{
    public Canvas canvas;
    public GameObject curTips;
    public void ShowMessage(string s)
    {
        GameObject go = Instantiate(curTips, canvas.transform);
        go.transform.SetAsLastSibling();
        go.GetComponentInChildren<Text>().text = s;
        StartCoroutine(delayToDo(go));
    }
    public IEnumerator delayToDo(GameObject obj,float delay = 0.7f)
    {
        // WaitForSeconds uses scaled time, so the timeScale is forced to 1 to let the wait finish
        // while the game is paused.
        Time.timeScale = 1;
        yield return new WaitForSeconds(delay);
        DestroyImmediate(obj);
    }
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
