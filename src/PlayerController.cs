/*
 * First-person control. Update reads the movement axes and accumulates mouse yaw and pitch, and
 * FixedUpdate applies them through the Rigidbody only while InputManager is in player mode. Pitch
 * is a running total that sets the camera's local rotation.
 */
using UnityEngine;

public enum InputMode { player, UI }
public class PlayerController : MonoBehaviour
{
    public Transform Camanchor;

	public float speed = 1f, verticalSensivity = 1f, horizontalSensivity = 1f;

	public static PlayerController thePlayer;

	private Rigidbody rb;
	private Camera cam;

	public bool DeactivateonStart;

	private Vector3 direction;
	private float rotation, camRotation;

	private void Awake()
	{
		// Set in Awake, before any Start, so others can reach thePlayer even after
		// DeactivateonStart disables it.
		thePlayer = this;

	}

	void Start ()
	{
		rb = GetComponent<Rigidbody>();
		cam = Camera.main;

		if (DeactivateonStart)
			gameObject.SetActive(false);
	}
	
	
	void Update ()
	{
		direction = Input.GetAxisRaw("Horizontal") * transform.right;
		direction += Input.GetAxisRaw("Vertical") * transform.forward;

		if (InputManager.instance.Mode == InputMode.player)
		{
			rotation += Input.GetAxisRaw("Mouse X");


			camRotation -= Input.GetAxis("Mouse Y");
		}
	}

	private void FixedUpdate()
	{
		if (InputManager.instance.Mode == InputMode.player)
		{
			rb.MovePosition(rb.position + direction * speed * Time.fixedDeltaTime);
			transform.Rotate(new Vector3(0, rotation * horizontalSensivity, 0));
			// Yaw summed over several frames is applied once and then cleared, so no input is lost
			// or repeated between physics steps.
			rotation = 0;

			cam.transform.localRotation = Quaternion.AngleAxis(camRotation * verticalSensivity, Vector3.right);
		}
	}
}
