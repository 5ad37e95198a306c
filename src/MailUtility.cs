/*
 * Returns the strings of a that are not in b, without duplicates, in first-seen order. For
 * example, a {x, y, x, z} and b {z} give {x, y}.
 */
using System;
using System.Collections.Generic;

public class MailUtility
{
	public static List<string> Listup( List<string> a, List<string> b )
	{
		List<string> ret = new List<string>();
		foreach(string str in a){
			if( b.Contains(str) == false && ret.Contains(str) == false ){
				ret.Add( str );
			}
		}
		return ret;
	}
}
