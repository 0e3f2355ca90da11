/// <summary>
/// Holds snowboard-named key prefixes, update and death-count keys and a type code; each value
/// equals its ConstanceOther counterpart.
/// </summary>
public class ConstanceSnowBoard
{
	public const string SNOWBOARD_ID_PREFIX = "role_";
	public const string SNOWBOARD_LEVEL_PREFIX = "level_";
    public const string SNOWBOARD_EXCLUSIVE_UPDATE = "exclusive_update";
    public const string SNOWBOARD_DEATH_TIMES = "role_death_times";
    public const int TYPE_SNOWBOARD = 1;
}
