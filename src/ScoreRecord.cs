/*
 * Mutable record of one score entry with an id, ranking, nick, score and date, exposed as plain
 * properties with no validation or logic.
 */
using System;

public class ScoreRecord
{
    private int id;
    private int ranking;
    private string nick;
    private int score;
    private DateTime date;

    public int Id
    {
        get { return id; }
        set { id = value; }
    }

    public int Ranking
    {
        get { return ranking; }
        set { ranking = value; }
    }

    public string Nick
    {
        get { return nick; }
        set { nick = value; }
    }

    public int Score
    {
        get { return score; }
        set { score = value; }
    }

    public DateTime Date
    {
        get { return date; }
        set { date = value; }
    }
}
