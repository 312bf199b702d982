/// <summary>
/// Holds no state and has only an empty public constructor.
/// </summary>
public sealed class Defaults
{
    public Defaults()
    {
    }
}
