/// <summary>
/// Holds stateless input checks that each return true when the input fails, so callers branch on
/// true to show a warning. IsInvalidKCID accepts only letters, digits, underscore, hyphen and dot,
/// so an address containing an at sign, or an empty one, fails it.
/// </summary>
public static class AccountFormatChecker
{
	public static bool IsInvalidKCID(string kc_id)
	{
		if (!System.Text.RegularExpressions.Regex.IsMatch(kc_id, @"^[a-zA-Z0-9_\-\.]+$"))
			return true;
		
		return false;
	}
	
	public static bool IsInvalidMailAddress(string mail_address)
	{
		if (!mail_address.Contains("@"))
			return true;
		
		return false;
	}
	
	public static bool EmptyMailAddress(string mail_address)
	{
		if (mail_address.Length == 0)
			return true;
		
		return false;
	}
	
	public static bool DisaccordMailAddress(string mail_address, string mail_address_confirmation)
	{
		if (mail_address != mail_address_confirmation)
			return true;
		
		return false;
	}
	
	public static bool EmptyPassword(string password)
	{
		if (password.Length == 0)
			return true;
		
		return false;
	}
	
	public static bool DisaccordPassword(string password, string password_confirmation)
	{
		if (password != password_confirmation)
			return true;
		
		return false;
	}
}
