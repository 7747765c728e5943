/// <summary>
/// Keeps the installed version and game name as strings in GamePrefs under fixed keys, so they
/// persist between reads; PrivacyPolicyUrl lives only in memory.
/// </summary>
public static class GameInfo 
{
	const string GameVersionInstalledKey = "GameVersionInstalledKey";
	const string GameNameKey = "GameNameKey";

	public static string PrivacyPolicyUrl { get; set; }

	public static string InstalledGameVersion
	{
		get
		{
			return GamePrefs.GetString(GameVersionInstalledKey);
		}
		set
		{
			GamePrefs.SetString(GameVersionInstalledKey, value);
		}
	}

	public static string GameName 
	{
		get
		{
			return GamePrefs.GetString(GameNameKey);
		}
		set
		{
			GamePrefs.SetString(GameNameKey, value);
		}
	}
}
