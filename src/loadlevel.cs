/*
 * Resets the time scale, waits one second, then loads build scene 1.
 */
using UnityEngine;
using System.Collections;

public class loadlevel : MonoBehaviour
{

    //load level 01 in 1 second .......................
    public IEnumerator Start()
    {
        Time.timeScale = 1;
        yield return new WaitForSeconds(1);
        Application.LoadLevel(1);
    }

    public void Update()
    {

    }
}
