/// <summary>
/// Two input modes; Continuous is zero, so unset fields hold it.
/// </summary>
public enum VehicleInputMode {
    Continuous,
    Single
}
