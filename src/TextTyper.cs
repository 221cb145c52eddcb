/*
 * Types the message into the attached Text one character at a time, restarting from empty on every
 * enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Text))]
public class TextTyper : MonoBehaviour {

    public string message;
    public float letterPause;
    Text text;

    void OnEnable()
    {
        text = GetComponent<Text>();
        text.text = string.Empty;
        // Stops any earlier run so two typings never append into the same text.
        StopAllCoroutines();
        StartCoroutine(TypeText());
    }
    IEnumerator TypeText()
    {
        foreach (char letter in message.ToCharArray())
        {
            text.text += letter;
            // Each letter costs one frame plus letterPause, e.g. 10 letters at 0.05 take over 0.5
            // seconds.
            yield return 0;
            yield return new WaitForSeconds(letterPause);
        }
    }
}
