/// <summary>
/// Holds shared compile-time constants, namely string prefixes and keys plus one integer type code.
/// </summary>
public class Constance
{
	public const string ROLE_ID_PREFIX = "role_";
	public const string ROLE_LEVEL_PREFIX = "level_";
	public const string ROLE_EXCLUSIVE_UPDATE = "exclusive_update";
	public const string ROLE_DEATH_TIMES = "role_death_times";
	public const int TYPE_ROLE = 1;
}
