/// <summary>
/// Declares pet-named key prefixes, update and death-count keys, and a type code as compile-time
/// constants.
/// </summary>
public class ConstancePet
{
	public const string PET_ID_PREFIX = "role_";
	public const string PET_LEVEL_PREFIX = "level_";
    public const string PET_EXCLUSIVE_UPDATE = "exclusive_update";
    public const string PET_DEATH_TIMES = "role_death_times";
    public const int TYPE_PET = 1;
}
