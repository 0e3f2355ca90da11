/// <summary>
/// Groups string key prefixes, an update key, a death-count key and an integer type code as
/// compile-time constants.
/// </summary>
public class ConstanceOther
{
	public const string OTHER_ID_PREFIX = "role_";
	public const string OTHER_LEVEL_PREFIX = "level_";
    public const string OTHER_EXCLUSIVE_UPDATE = "exclusive_update";
    public const string OTHER_DEATH_TIMES = "role_death_times";
    public const int TYPE_OTHER = 1;
}
