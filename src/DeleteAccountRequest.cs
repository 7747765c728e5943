/// <summary>
/// Data holder pairing a player's unique id with a game name.
/// </summary>
public class DeleteAccountRequest
{
    public string UniqueGuid { get; set; }

    public string GameName { get; set; }
}
