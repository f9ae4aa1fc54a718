namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies that which leaderboards variant to load.
    /// </summary>
    public enum LeaderboardCollection
    {
        /// <summary>
        /// The public leaderboard, which is the one that's visible to all players.
        /// </summary>
        Public = 1,

        /// <summary>
        /// Leaderboard that's restricted to the social network of the player loading the leaderboard.
        /// </summary>
        Social = 2
    }
}
