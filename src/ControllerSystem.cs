/*
 * Holds the local player's controller and the spectator camera and switches the view between them.
 * SetActivePlayer loads the team's controller, class, tag, full health, position and rotation
 * before activating the player. DeactiveAll and SetActiveCamera hand the view to the spectator, as
 * PlayerController.Damage does on death. Awake stores the instance that awakes last in the static
 * field.
 */
using UnityEngine;

public class ControllerSystem : MonoBehaviour
{
	public enum Controller
	{
		Human,
		Orc
	}

	public Controller SelectController;
	public PlayerController playerController;
	public GameObject spectatorCamera;
	public static ControllerSystem instance;

	void Awake()
	{
		instance = this;
	}

	public void DeactiveAll()
	{
		playerController.gameObject.SetActive(false);
		spectatorCamera.SetActive(false);
	}

	public void SetActivePlayer(bool active, RoundSystem.Team team, Vector3 position, Vector3 eulerAngles)
	{
		// Killers get the Orc controller and the killer class; every other team gets Human and the
		// runner class.
		SelectController = team == RoundSystem.Team.Killer ? Controller.Orc : Controller.Human;
		playerController.selectPlayerClass = team == RoundSystem.Team.Killer ? RoundSystem.instance.killerClass : RoundSystem.instance.runnerClass;
		// The collider takes the class's tag, which is Runner or Killer in Scenes.Game.
		playerController.GetComponent<Collider>().tag = playerController.selectPlayerClass.tag;
		playerController.health = 100;
		playerController.SetPlayerPosition(position);
		playerController.transform.eulerAngles = eulerAngles;
		// The player is activated only after its position and health are set.
		playerController.gameObject.SetActive(active);
	}

	public void SetActiveCamera(bool active, Vector3 position, Vector3 eulerAngles)
	{
		spectatorCamera.transform.position = position;
		spectatorCamera.transform.eulerAngles = eulerAngles;
		spectatorCamera.SetActive(active);
	}
}
