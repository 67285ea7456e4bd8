/*
 * Moves the object between randomly picked waypoints, each tween lasting distance divided by
 * speed, so it travels at constant speed; OnComplete picks the next target.
 */
using UnityEngine;
using DG.Tweening;


public class Mouse : MonoBehaviour
{
    public Transform[] Wapoints;
    public float speed;

    private void Start()
    {
        GotoNext();
        
    }

    void GotoNext()
    {
        int i = Random.Range(0,Wapoints.Length);
        transform.DOMove(Wapoints[i].position, Vector3.Distance(transform.position, Wapoints[i].position)/speed).OnComplete(GotoNext);
    }


}
