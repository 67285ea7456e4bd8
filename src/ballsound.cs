/*
 * Plays its AudioSource on Start unless the shared counter is 0. The counter cycles from 0 to 10,
 * so the 1st, 12th, 23rd and so on of these objects stay silent.
 */
using UnityEngine;

public class ballsound : MonoBehaviour
{
    public static int index = 0;
    void Start()
    {
        if (index > 0)
        {
            GetComponent<AudioSource>().Play();
        }
        index++;
        if (index > 10)
        {
            index = 0;
        }
    }
}
