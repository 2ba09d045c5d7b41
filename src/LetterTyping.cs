/*
 * Types a story string into a UI Text one character at a time with SoundManager sound 44 per
 * character; skipIt shows all the text at once, and the end shows Ok and nearly freezes game time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LetterTyping : MonoBehaviour
{

    public Text MyText;
    public string GameStoryString;
    public GameObject Ok;
    public bool skip = false;
    public GameObject SoundManager;
    void OnEnable()
    {
        SoundManager = FindObjectOfType<SoundManager>().gameObject;
        startPrinting(GameStoryString);
    }

    public void startPrinting(string str)
    {
        StartCoroutine(StartTextAnimation(str));
    }

    /// <summary>
    /// After a 1 s pause each character takes 0.08 s, so 10 characters finish in about 1.8 s.
    /// </summary>
    IEnumerator StartTextAnimation(string str)
    {
        MyText.text = string.Empty;
        yield return new WaitForSeconds(1);
        for (int i = 0; i < str.Length; i++)
        {
            if (skip)
            {
                skip = false;
                MyText.text = str;
                break;
            }
            MyText.text += str[i];
              SoundManager.GetComponent<SoundManager>().PlaySound(44);
            yield return new WaitForSeconds(0.08f);
        }
        Ok.SetActive(true);
        Time.timeScale = 0.00001f;
    }
    public void skipIt()
    {
        skip = true;
    }
}
