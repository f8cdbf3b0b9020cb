/*
 * On entry of a collider tagged for the local player's class, moves the local player to target and
 * then applies damage; a damage of 0 skips the damage call.
 */
using UnityEngine;

public class TriggerTeleport : MonoBehaviour
{
	public Transform target;
	public int damage = 10;

	private void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag(ControllerSystem.instance.playerController.selectPlayerClass.tag))
		{
			ControllerSystem.instance.playerController.SetPlayerPosition(target.position);

			if (damage != 0)
			{
				ControllerSystem.instance.playerController.Damage(damage);
			}
		}
	}
}
