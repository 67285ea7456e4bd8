/*
 * Handles a projectile hitting something. When it hits an object that has a Foe component, it
 * deals DMG damage, freezes the foe if freeze is set, spawns hiteffect at its own position and
 * destroys itself. Hits on anything else leave the ball in place.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    /// <summary>
    /// This static counter is shared by every ball and only feeds the log message below.
    /// </summary>
    public static int id = 0;
    public int DMG = 10;
    private Rigidbody rb;
    public Transform hiteffect;
    public bool freeze;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void OnCollisionEnter(Collision collision)
    {
        Foe e = collision.collider.GetComponent<Foe>();
        if (e != null)
        {
            e.Hit(DMG);
            id++;
            Debug.Log("try freeze" + id.ToString());
            if (freeze)
            {
                e.Freeze();
            }
            Instantiate(hiteffect, this.transform.position, this.transform.rotation);
            Destroy(gameObject);
        }
    }
}
