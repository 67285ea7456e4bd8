/*
 * Each frame points the object's forward along the flat camera-to-object direction; zeroing y
 * keeps it upright whatever the camera's height.
 */
using UnityEngine;

public class own_Billboard : MonoBehaviour
{
    Vector3 viewdirection;

    private void Update()
    {
        viewdirection = transform.position - Camera.main.transform.position;

        viewdirection.y = 0;

        transform.rotation = Quaternion.LookRotation(viewdirection,Vector3.up);
    }
}
