/*
 * Spins the coin around the world up axis at Rotationspeed degrees per second. When a collider
 * tagged "Player" enters its trigger, it adds one to TDactor.instance.coins, spawns the sound
 * object and destroys the coin.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public float Rotationspeed;
    public GameObject sound;
    void Update()
    {
        transform.Rotate(Vector3.up, Time.deltaTime * Rotationspeed);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            TDactor.instance.coins++;
            Instantiate(sound,transform.position,transform.rotation);
            Destroy(this.gameObject);
        }   
    }
}
