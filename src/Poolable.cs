/// <summary>
/// Contract for pooled objects: each implementer supplies a parameterless Reset method.
/// </summary>
public interface Poolable {
    void Reset();
}
