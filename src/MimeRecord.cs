/*
 * Data record of a MimeType kind and an extension, with key and order zero by default.
 */
using Site_Video_Capture;

public sealed class MimeRecord
{
    public uint Key = 0;
    public int Order = 0;
    public MimeType Kind;
    public string Extension;
}
