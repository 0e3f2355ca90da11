/// <summary>
/// Four weather kinds, with None as the zero default value.
/// </summary>
public enum WeatherType {
    None,
    Meteor,
    Lightning,
    Blizzard
}
