namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Specifies how to load the data.
    /// </summary>
    public enum DataSource
    {
        /// <summary>
        /// Return results from a locally cached result. If no results are available, will attempt to
        /// load from the network. If that fails, the result will be an invalid status with no data.
        /// </summary>
        ReadCacheOrNetwork = 0,

        /// <summary> Loads the data from the network only. </summary>
        ReadNetworkOnly = 1,
    }
}
