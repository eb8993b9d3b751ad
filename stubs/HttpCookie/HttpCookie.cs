// Stand-in for the browser's cookie jar (the web page bridge): a plain static jar, filled by the host or tests.
using System.Collections.Generic;

public static class HttpCookie
{
    private static readonly Dictionary<string, string> jar = new Dictionary<string, string>();

    public static string GetCookie(string name)
    {
        return jar.TryGetValue(name, out string value) ? value : null;
    }

    public static void SetCookie(string name, string value)
    {
        jar[name] = value;
    }
}
