/// <summary>
/// Three lowercase versus phases, start, versus and end, counted from zero.
/// </summary>
public enum VersusState
{
    start,
    versus,
    end
}
