/*
 * Turns a 3D knob while the pointer is over a UI image. Holding the left button rotates my3DButton
 * around its own forward axis and raises value; holding the right button reverses both. Both
 * change at per-second rates.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Pseudobutton : MonoBehaviour, IPointerEnterHandler , IPointerExitHandler
{
    private bool highlighted;

    public Transform my3DButton;
    public float turnspeed, translationspeed = 1;

    private Image image;

    public float value, max,min;
    private void Start()
    {
        image = GetComponent<Image>();
    }

    private void Update()
    {
        if (highlighted)
        {
            if (Input.GetKey(KeyCode.Mouse0))
            {
                my3DButton.RotateAround(my3DButton.position, my3DButton.forward, Time.deltaTime * turnspeed);
                value += Time.deltaTime * translationspeed;
            }
            else if (Input.GetKey(KeyCode.Mouse1))
            {
                my3DButton.RotateAround(my3DButton.position, my3DButton.forward, Time.deltaTime * turnspeed * -1);
                value -= Time.deltaTime * translationspeed;
            }

            // Clamps value to the range from min to max; with min 0 and max 10, 10.3 becomes 10
            // and -0.2 becomes 0.
            value = Mathf.Min(max, Mathf.Max(min, value));

        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        highlighted = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        highlighted = false;
    }
}
