/// <summary>
/// Plain holder for six ranking rows. Its slots are named for the top three places and for the rows
/// before, at and after the current player. Each property simply reads or writes its private field
/// with no checks, so any of them may be null.
/// </summary>
public class ExpirienceRankingsInfo
{
    private PlayerRankingRow firstPlayer;
    private PlayerRankingRow secondPlayer;
    private PlayerRankingRow thirdPlayer;
    private PlayerRankingRow beforePlayer;
    private PlayerRankingRow currentPlayer;
    private PlayerRankingRow afterPlayer;

    public PlayerRankingRow FirstPlayer { get { return firstPlayer; } set { firstPlayer = value; } }
    public PlayerRankingRow SecondPlayer { get { return secondPlayer; } set { secondPlayer = value; } }
    public PlayerRankingRow ThirdPlayer { get { return thirdPlayer; } set { thirdPlayer = value; } }
    public PlayerRankingRow BeforePlayer { get { return beforePlayer; } set { beforePlayer = value; } }
    public PlayerRankingRow CurrentPlayer { get { return currentPlayer; } set { currentPlayer = value; } }
    public PlayerRankingRow AfterPlayer { get { return afterPlayer; } set { afterPlayer = value; } }
}
