/*
 * Aims the object at Mouse each frame; the lerped point lies on the line toward Mouse, so any
 * Lerpintensity above 0 gives the same aim.
 */
using UnityEngine;

public class PartyLight : MonoBehaviour
{
    public float Lerpintensity = 0.5f;
    public Transform Mouse;

    private void Update()
    {
        transform.LookAt(Vector3.Lerp(transform.position, Mouse.position,Lerpintensity));
    }
}
