/*
 * After being enabled, waits 0.1 seconds, logs a message when the saved ADSUNLOCK flag is anything
 * but 1, then loads the Game scene 0.34 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(LoadScene());
    }
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(0.1f);
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
           
            Debug.Log("ADSUNLOCK != 1");
        }
        yield return new WaitForSeconds(0.34f);
        // Loading happens only after both waits, so about 0.44 seconds after enabling.
        SceneManager.LoadScene("Game");
    }
}
