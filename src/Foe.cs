using UnityEngine;

public class Foe : MonoBehaviour
{
    public int health;

    /// <summary>
    /// The foe is destroyed at zero health or below.
    /// </summary>
    public void Hit(int damage)
    {
        health -= damage;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Stops the foe where it stands.
    /// </summary>
    public void Freeze()
    {
        GetComponent<Rigidbody>().isKinematic = true;
    }
}
