/// <summary>
/// Escapes &amp;, double quote, &lt;, &gt; and space as HTML entities and reverses it, and turns
/// escaped or tag line breaks into newline characters.
/// </summary>
public class HTMLUtility
{
    public static string ProcessHTMLSPCharacter(string input)
    {
        // & は > より前に処理しておかないといけない
        input = input.Replace("&", "&amp;");
        input = input.Replace("\"", "&quot;");
        input = input.Replace("<", "&lt;");
        input = input.Replace(">", "&gt;");
        input = input.Replace(" ", "&nbsp;");
        return input;
    }

    public static string RestoreHTMLSPCharacter(string input)
    {
        // &amp; は最後に処理しておかないといけない
        input = input.Replace("&gt;", ">");
        input = input.Replace("&lt;", "<");
        input = input.Replace("&quot;", "\"");
        input = input.Replace("&nbsp;", " ");
        // Ampersand goes last so "&amp;lt;" becomes "&lt;" and not "<".
        input = input.Replace("&amp;", "&");
        return input;
    }

    public static string ProcessNewLine(string src)
    {
        // This matches a backslash followed by n, so those two characters become one newline; only
        // <BR> and <br> match, not mixed case.
        src = src.Replace("\\n", "\n");
        src = src.Replace("<BR>", "\n");
        src = src.Replace("<br>", "\n");
        return src;
    }
}
