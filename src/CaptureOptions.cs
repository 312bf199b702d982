/*
 * An empty sealed class that holds no data and has no behavior.
 */
namespace Site_Video_Capture
{
    public sealed class CaptureOptions
    {
    }
}
