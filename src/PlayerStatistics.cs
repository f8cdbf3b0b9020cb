/// <summary>
/// Adds one to the stored count of rounds, won rounds or lost rounds through PlayerPrefsSystem; for
/// played rounds it also advances the rounds achievement through CrossServiceSystem.
/// </summary>
public static class PlayerStatistics
{
	public static void SetRounds1()
	{
		PlayerPrefsSystem.SetRounds(PlayerPrefsSystem.GetRounds() + 1);
		CrossServiceSystem.OnIncrementAchievementsRounds();
	}

	public static void SetWinRounds1()
	{
		PlayerPrefsSystem.SetWinRounds(PlayerPrefsSystem.GetWinRounds() + 1);
	}

	public static void SetLostRounds1()
	{
		PlayerPrefsSystem.SetLostRounds(PlayerPrefsSystem.GetLostRounds() + 1);
	}
}
