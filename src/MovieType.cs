/// <summary>
/// Internal enum of four movie kinds, with None as the zero default.
/// </summary>
internal enum MovieType
{
    None,
    Player,
    Snowboard,
    Weapon
}
