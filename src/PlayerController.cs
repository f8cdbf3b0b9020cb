/*
 * The local player's body holds its class, health and movement controller and sends and receives
 * damage and emote RPCs. ApplyDamage sends the shooter's class damage to the owner of the object
 * that was hit. Damage then runs on that owner's client and lowers health; at 0 or below it marks
 * the local player Dead, switches to the spectator camera where the body stood and asks
 * RoundSystem to check the players again.
 */
using System;
using UnityEngine;

public class PlayerController : Photon.MonoBehaviour
{
	[Serializable]
	public class PlayerClass
	{
		public string tag;
		public int damage;
	}

	public PlayerClass selectPlayerClass;
	public vp_FPController FPController;
	public Animator animator;
	public int health = 100;
	public float fishEye;
	public bool voiceChat;

	public void SetPlayerPosition(Vector3 position)
	{
		FPController.SetPosition(position);
	}

	[RPC]
	public void Damage(int amount)
	{
		health -= amount;

		// e.g. a killer hit of 100 brings full health to 0, and so do four runner hits of 25.
		if (health <= 0)
		{
			PhotonCustomValue.SetTeam(PhotonNetwork.player, RoundSystem.Team.Dead);
			ControllerSystem.instance.DeactiveAll();
			ControllerSystem.instance.SetActiveCamera(true, transform.position, transform.eulerAngles);
			RoundSystem.instance.OnCheckPlayers();
		}
	}

	public void ApplyDamage(RaycastHit hit)
	{
		PhotonView view = hit.collider.GetComponent<PhotonView>();

		// Objects with no PhotonView, or owned by this client, take no damage.
		if (view != null && !view.isMine)
		{
			view.RPC("Damage", view.owner, selectPlayerClass.damage);
		}
	}

	public void PlayAnimation(int id)
	{
		// Every client, this one included, plays the state named Emote plus the id, e.g. Emote3.
		photonView.RPC("PhotonPlayAnimation", PhotonTargets.All, id);
	}

	[RPC]
	private void PhotonPlayAnimation(int id)
	{
		animator.Play("Emote" + id);
	}
}
