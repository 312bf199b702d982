// Stand-in for the program's hidden strings, which are not part of this source: GetString gives
// back the id's number as text, so captions read by id show as numbers.
public static class StringResolver
{
    public static string GetString(int id)
    {
        return id.ToString();
    }
}
