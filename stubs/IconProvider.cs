using System.Drawing;

// Stand-in for the program's hidden icon, which is not part of this source: ni() gives a blank
// placeholder icon.
public static class IconProvider
{
    public static Icon ni()
    {
        using (Bitmap blank = new Bitmap(16, 16))
        {
            return Icon.FromHandle(blank.GetHicon());
        }
    }
}
