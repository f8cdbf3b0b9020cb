/*
 * OnExit leaves the Photon room and then loads the Menu scene.
 */
using UnityEngine;

public class UIPause : MonoBehaviour
{
	public static UIPause instance;

	void Awake()
	{
		instance = this;
	}

	public void OnExit()
	{
		PhotonNetwork.LeaveRoom();
		Application.LoadLevel("Menu");
	}
}
