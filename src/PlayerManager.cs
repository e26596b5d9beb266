public class PlayerManager
{
    public static PlayerManager Instance = new PlayerManager();

    public Player player = new Player();

    /// <summary>
    /// Spends n coins; with fewer, spends nothing and answers false.
    /// </summary>
    public bool GetCoins(int n)
    {
        if (player.Coins < n)
        {
            return false;
        }
        player.Coins -= n;
        return true;
    }

    public bool GetTickets(int n)
    {
        if (player.Tickets < n)
        {
            return false;
        }
        player.Tickets -= n;
        return true;
    }

    public void AddCoins(int n)
    {
        player.Coins += n;
    }

    public void AddTickets(int n)
    {
        player.Tickets += n;
    }

    /// <summary>
    /// The best score of the three modes, as the leaderboard takes it.
    /// </summary>
    public int BestScore()
    {
        int best = player.Score0;
        if (player.Score1 > best)
        {
            best = player.Score1;
        }
        if (player.Score2 > best)
        {
            best = player.Score2;
        }
        return best;
    }
}
