/// <summary>
/// Holds string constants for the identifiers of seven achievements and one leaderboard: six for
/// individual worlds, one for all worlds, and the highest-score leaderboard; being const, their
/// values are copied into each caller at compile time.
/// </summary>
public static class GPGSIds
{
    public const string achievement_world_1_completed = "ACHIEVEMENT_WORLD_1_ID";



    public const string achievement_world_4_completed = "ACHIEVEMENT_WORLD_4_ID";



    public const string achievement_all_world_completed = "ACHIEVEMENT_ALL_WORLD_ID";



    public const string achievement_world_3_completed = "ACHIEVEMENT_WORLD_3_ID";



    public const string achievement_world_6_completed = "ACHIEVEMENT_WORLD_6_ID";



    public const string leaderboard_highest_score = "LEADERBOARD_HIGHEST_SCORE_ID";



    public const string achievement_world_2_completed = "ACHIEVEMENT_WORLD_2_ID";



    public const string achievement_world_5_completed = "ACHIEVEMENT_WORLD_5_ID";



}
