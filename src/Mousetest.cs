/*
 * Drags the object with the mouse: pressing Fire1 puts it 10 units in front of the main camera,
 * and holding Fire1 moves it along the camera's up and right axes by raw mouse deltas times the
 * sensitivities.
 */
using UnityEngine;

public class mousetest : MonoBehaviour
{
    public float SensivityX = 0.5f, SensivityY = 0.5f;

    private float vert, hor;
    private Vector3 up, right;

    private void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        { 
            transform.position = Camera.main.transform.position + Camera.main.transform.forward * 10;
        }

        if (Input.GetButton("Fire1"))
        {
            vert = Input.GetAxisRaw("Mouse Y");
            hor = Input.GetAxisRaw("Mouse X");
            up = Camera.main.transform.up;
            right = Camera.main.transform.right;

            transform.position += SensivityY * vert * up + SensivityX * hor * right;
        }
    }

}
