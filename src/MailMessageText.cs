/*
 * Turns each parenthesised integer pair such as "(x,y)" in a text into a tagged link and returns
 * the rebuilt text, or the input unchanged when nothing matches.
 */
using System.Text.RegularExpressions;

public class MailMessageText
{
	public static string GenerateLinkOfCoordinates(string srcText, string colorTag)
	{
		string empty = string.Empty;
		Regex regex = new Regex("\\(-?\\d+\\,-?\\d+\\)");
		MatchCollection matchCollection = regex.Matches(srcText);
		if (matchCollection.Count > 0)
		{
			int num = 0;
			foreach (Match item in matchCollection)
			{
				string value = item.Value;
				string text = value.Substring(1, value.Length - 2);
				string[] array = text.Split(',');
				bool flag = false;
				int result = 0;
				int result2 = 0;
				// A pair that fails to parse, such as digits beyond the int range, is copied
				// through unchanged.
				if (array.Length == 2 && int.TryParse(array[0], out result) && int.TryParse(array[1], out result2))
				{
					flag = true;
				}
				// Copies the text between the end of the previous match and the start of this one.
				empty += srcText.Substring(num, item.Index - num);
				if (flag)
				{
					empty += "[#0000FF]";
					// For "Go (12,-3)!" with colorTag FFFFFF, the match becomes
					// "[#0000FF][12,-3,(12,-3)][FFFFFF]", and the trailing "!" is appended after
					// the loop.
					empty += string.Format("[{0},{1},{2}]", result, result2, srcText.Substring(item.Index, item.Length));
					empty = empty + "[" + colorTag + "]";
				}
				else
				{
					empty += srcText.Substring(item.Index, item.Length);
				}
				num = item.Index + item.Length;
			}
			empty += srcText.Substring(num);
		}
		else
		{
			empty = srcText;
		}
		return empty;
	}
}
