/*
 * When a collider carrying the tag of the local player's selected class enters, the local player's
 * controller is moved to target. The entering object itself is not moved, and nothing happens if
 * target is unset.
 */
using UnityEngine;

public class TriggerPosition : MonoBehaviour
{
	public Transform target;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(ControllerSystem.instance.playerController.selectPlayerClass.tag) && target != null)
		{
			ControllerSystem.instance.playerController.FPController.SetPosition(target.position);
		}
	}
}
