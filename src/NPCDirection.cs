/// <summary>
/// Five direction values; NONE is zero, so unset fields hold it.
/// </summary>
public enum NPCDirection {
    NONE,
    SELF,
    UP,
    LEFT,
    RIGHT
}
