/*
 * Turns off the object's cakeslice Outline at start, so the outline begins hidden.
 */
using UnityEngine;
using cakeslice;
public class OutlineDeactivateOnStart : MonoBehaviour
{
    private void Start()
    {
        transform.GetComponent<Outline>().enabled = false;
    }

    private void Update()
    {
        
    }
}
