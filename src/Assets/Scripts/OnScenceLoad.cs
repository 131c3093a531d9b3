/*
 * After the object starts, waits delay seconds of scaled game time, then begins loading the scene
 * named s asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class OnScenceLoad : MonoBehaviour
{
    public string s;
    public float delay;
    private void Start()
    {
        StartCoroutine(onScenceLoad(s, delay));
    }

    public IEnumerator onScenceLoad(string s,float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadSceneAsync(s);
       
    }
}
