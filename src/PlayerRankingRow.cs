/// <summary>
/// Mutable row for one player in a ranking. ScoresJsonConverter fills Id, Nick, Ranking and
/// ExpiriencePoints from replies, and BuildScoreList matches and deduplicates rows by Id.
/// JsonRequestsFactory reads Nick, UniqueGuid, InstalledGameVersion and ExpiriencePoints to build
/// the save request.
/// </summary>
public class PlayerRankingRow
{
    private int id;
    private int ranking;
    private string nick;
    private int _expiriencePoints;
    private string _uniqueGuid;
    private string _installedGameVersion;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Nick
    {
        get { return nick; }
        set { nick = value; }
    }

    public int Ranking
    {
        get { return ranking; }
        set { ranking = value; }
    }

    public int ExpiriencePoints
    {
        get { return _expiriencePoints; }
        set { _expiriencePoints = value; }
    }

    public string UniqueGuid
    {
        get { return _uniqueGuid; }
        set { _uniqueGuid = value; }
    }

    public string InstalledGameVersion
    {
        get { return _installedGameVersion; }
        set { _installedGameVersion = value; }
    }
}
