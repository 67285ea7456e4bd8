using UnityEngine;

public class Deathafter : MonoBehaviour
{
    public float DeathafterSeconds = 5;

    private float Deathtime;
    // Start is called before the first frame update
    void Start()
    {
        // The deadline is fixed at Start, so changing DeathafterSeconds afterwards has no effect.
        Deathtime = Time.time + DeathafterSeconds;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > Deathtime)
        {
            Destroy (gameObject );
        }
    }
}
