/// <summary>
/// Leaderboard time ranges with explicit values zero through two, DAY first.
/// </summary>
public enum LeaderboardTime {
    DAY = 0,
    WEEK = 1,
    ALL_TIME = 2
}
