/*
 * Leaves the title screen. A left click plays a sound and loads main_map a second later, and typing
 * the digits in targetSequence also loads main_map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#pragma warning disable CS0108
public class to_main_game : MonoBehaviour
{
    public AudioClip sound1;
    public AudioSource audioSource;
    private string inputBuffer = "";
    private string targetSequence = "12345";
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            audioSource.PlayOneShot(sound1);
            StartCoroutine(WaitForOneSecond());
        }

        string inputRaw = Input.inputString;
        foreach (char character in inputRaw){
            // Other characters neither add to nor reset the buffer.
            if(char.IsDigit(character))
            {
                inputBuffer = inputBuffer + character;
                // Keeps only the last five digits typed: after 9, 1, 2, 3, 4, 5 the buffer is
                // 912345, trimmed to 12345, which matches.
                if (inputBuffer.Length > targetSequence.Length)
                {
                    inputBuffer = inputBuffer.Substring(1);
                }
            }
            if(inputBuffer == targetSequence)
            {
                SceneManager.LoadScene("main_map");
                inputBuffer = "";
            }
        }

    }

    IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1f); // 1秒待機
        SceneManager.LoadScene("main_map");
    }

  
}
