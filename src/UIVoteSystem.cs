/*
 * Runs a timed vote: AddVote resets both counts, shows the label and schedules OnFinishVote, and
 * UpdateVote adds to yes or no. The label shows the localised question, the data and both counts.
 * When time is up the label hides on every client, but only the master client acts, and only on a
 * strict majority of yes.
 */
using System.Linq;
using UnityEngine;

public class UIVoteSystem : MonoBehaviour
{
	public enum VoteClass
	{
		KickPlayer,
		NextMap
	}

	public UILabel label;
	public bool isActive;
	public static UIVoteSystem instance;

	private VoteClass vote;
	private string data;
	private int yes;
	private int no;

	void Awake()
	{
		instance = this;
	}

	public void AddVote(VoteClass vote, float time, string data)
	{
		this.vote = vote;
		this.data = data;
		yes = 0;
		no = 0;
		isActive = true;
		label.gameObject.SetActive(true);
		UpdateLabel();
		vp_Timer.In(time, OnFinishVote);
	}

	public void UpdateVote(bool Yes)
	{
		if (Yes)
		{
			yes++;
		}
		else
		{
			no++;
		}

		UpdateLabel();
	}

	private void UpdateLabel()
	{
		label.text = Localization.Get(vote.ToString()) + " " + data + "? " + Localization.Get("Yes") + ": " + yes + " " + Localization.Get("No") + ": " + no;
	}

	private void OnFinishVote()
	{
		isActive = false;
		label.gameObject.SetActive(false);

		// A tie fails, e.g. 2 yes against 2 no; a kick vote whose player has already left does
		// nothing.
		if (!PhotonNetwork.isMasterClient || yes <= no)
		{
			return;
		}

		if (vote == VoteClass.KickPlayer)
		{
			PhotonPlayer player = PhotonNetwork.playerList.FirstOrDefault(p => p.name == data);

			if (player != null)
			{
				RoundSystem.instance.OnKickPlayer(player);
			}
		}
		else
		{
			RoundSystem.instance.OnSetNextMap(data);
		}
	}
}
