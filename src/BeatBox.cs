using UnityEngine;

public class BeatBox : MonoBehaviour
{
    public float freq = 10;
    private Vector3 basescale;
    // Start is called before the first frame update
    void Start()
    {
        basescale = transform.localScale;
    }

    // Update is called once per frame
    void Update()
    {
        // Subtracting 0.7 and clamping at zero makes the scale grow only near each sine peak, by
        // at most 0.3 on each axis.
        var c = Mathf.Max(Mathf.Sin(Time.time * freq) - 0.7f, 0);
        transform.localScale = basescale + new Vector3(c, c, c);
    }
}
