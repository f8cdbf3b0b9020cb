/*
 * Gives the local player a third-person view with mouse pitch and a centre-screen melee raycast;
 * copies on remote players disable themselves at Start. SetCameraSettings runs at start and on
 * each SaveSettings event and picks this camera or the first-person one from saved preferences.
 * Attack runs on the TPSCameraAttack event.
 */
using UnityEngine;

public class TPSCamera : MonoBehaviour
{
	public float distance = 4.0f;
	public float xSpeed = 120.0f;
	public PlayerController player;
	public Camera fpsCamera;
	public GameObject weaponCamera;
	public Camera mCamera;
	public bool isActive;
	public UIShowName fpsShowName;
	public UIShowName tpsShowName;

	private float x = 0.0f;
	private Transform mTransform;

	void Start()
	{
		if (!player.photonView.isMine)
		{
			gameObject.SetActive(false);
			return;
		}

		mTransform = transform;

		EventSystem.AddEventListener("SaveSettings", SetCameraSettings);
		EventSystem.AddEventListener("TPSCameraAttack", Attack);
		SetCameraSettings();
	}

	void Update()
	{
		if (isActive)
		{
			// Example: xSpeed 200 and a Mouse Y of 1 lower x by 4 degrees; the clamp keeps pitch
			// within 25 degrees either way.
			x += qInput.GetAxis("Mouse Y") * -xSpeed * 0.02f;
			x = Mathf.Clamp(x, -25, 25);

			// Only pitch is set here, so yaw and roll stay as they are.
			Quaternion rotation = Quaternion.Euler(x, mTransform.eulerAngles.y, mTransform.eulerAngles.z);
			mTransform.rotation = rotation;
		}
	}

	private void Attack()
	{
		var ray = mCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
		RaycastHit hit;

		// Only colliders within distance of the screen centre count as hits.
		if (Physics.Raycast(ray, out hit, distance))
		{
			if (hit.collider != null)
			{
				player.ApplyDamage(hit);
			}
		}
	}

	private void Active()
	{
		isActive = true;
		fpsCamera.enabled = false;
		weaponCamera.SetActive(false);
		mCamera.enabled = true;
	}

	private void Deactive()
	{
		isActive = false;
		fpsCamera.enabled = true;
		weaponCamera.SetActive(true);
		mCamera.enabled = false;
	}

	private void SetCameraSettings()
	{
		// The active check keeps Active and Deactive from running again when the setting is
		// unchanged.
		bool tpsCamera = PlayerPrefsSystem.GetTPSCamera();

		if (tpsCamera)
		{
			if (!isActive)
				Active();
		}
		else
		{
			if (isActive)
				Deactive();
		}

		fpsShowName.enabled = !tpsCamera;
		tpsShowName.enabled = tpsCamera;

		if (!PlayerPrefsSystem.GetSkybox())
		{
			mCamera.clearFlags = CameraClearFlags.Color;
		}
		else
		{
			mCamera.clearFlags = CameraClearFlags.Skybox;
		}

		vp_Timer.In(0.1f, delegate()
		{
			Vector2 sensitivity = PlayerPrefsSystem.GetSensitivity();
			// Example: a saved sensitivity x of 0.5 gives an xSpeed of 200.
			xSpeed = sensitivity.x * 400f;
		});
	}
}
