using UnityEngine;

public class moveCamera : MonoBehaviour
{
	public bool touched;
	public float sensitivity = 2;
	public ManagerCatch mc;

	// Use this for initialization
	void Start()
	{
		// Enable gyroscope if it's available
		Input.gyro.enabled = true;
		touched = false;
	}

	// Update is called once per frame
	void Update()
	{
		if (!touched)
		{
			// Inverted gyro rates turn the camera with the phone. Roll is zeroed next so the view
			// stays level.
			transform.Rotate(-Input.gyro.rotationRateUnbiased.x * sensitivity, -Input.gyro.rotationRateUnbiased.y * sensitivity, 0);
			transform.eulerAngles = new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
		}
	}
}
