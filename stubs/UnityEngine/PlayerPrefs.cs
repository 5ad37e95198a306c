// Stand-in for the Unity engine: PlayerPrefs, keys kept in a file (path from UNITY_PLAYERPREFS, else
// PlayerPrefs.txt in the working directory), one "type<TAB>key<TAB>value" line each, written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;

		static string FilePath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable( "UNITY_PLAYERPREFS" );
				return string.IsNullOrEmpty( path ) ? Path.Combine( Environment.CurrentDirectory, "PlayerPrefs.txt" ) : path;
			}
		}

		// Forgets what was read, so the next call reads the file again (EngineHost.Reset).
		internal static void Reload() { s_Values = null; }

		static Dictionary<string, object> Values
		{
			get
			{
				if( s_Values != null ) return s_Values;
				s_Values = new Dictionary<string, object>();
				if( !File.Exists( FilePath ) ) return s_Values;
				foreach( string line in File.ReadAllLines( FilePath, Encoding.UTF8 ) )
				{
					string[] parts = line.Split( '\t' );
					if( parts.Length != 3 ) continue;
					string key = Unescape( parts[1] ), value = Unescape( parts[2] );
					switch( parts[0] )
					{
					case "i": s_Values[key] = int.Parse( value, CultureInfo.InvariantCulture ); break;
					case "f": s_Values[key] = float.Parse( value, CultureInfo.InvariantCulture ); break;
					case "s": s_Values[key] = value; break;
					}
				}
				return s_Values;
			}
		}

		static string Escape( string s ) { return s.Replace( "\\", "\\\\" ).Replace( "\t", "\\t" ).Replace( "\n", "\\n" ).Replace( "\r", "\\r" ); }

		static string Unescape( string s )
		{
			StringBuilder sb = new StringBuilder();
			for( int i = 0; i < s.Length; i++ )
			{
				char c = s[i];
				if( c == '\\' && i + 1 < s.Length )
				{
					char n = s[++i];
					sb.Append( n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n );
				}
				else sb.Append( c );
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach( KeyValuePair<string, object> pair in Values )
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ( (float)pair.Value ).ToString( "R", CultureInfo.InvariantCulture ) : Convert.ToString( pair.Value, CultureInfo.InvariantCulture );
				sb.Append( type ).Append( '\t' ).Append( Escape( pair.Key ) ).Append( '\t' ).Append( Escape( value ) ).Append( '\n' );
			}
			string dir = Path.GetDirectoryName( Path.GetFullPath( FilePath ) );
			if( !Directory.Exists( dir ) ) Directory.CreateDirectory( dir );
			File.WriteAllText( FilePath, sb.ToString(), new UTF8Encoding( false ) );
		}

		static void Set( string key, object value )
		{
			Values[key] = value;
			// Each change is written to the file at once in this stub, where Unity keeps changes
			// in memory and writes them on Save or when the application quits.
			Save();
		}

		public static void SetInt( string key, int value ) { Set( key, value ); }
		public static void SetFloat( string key, float value ) { Set( key, value ); }
		public static void SetString( string key, string value ) { Set( key, value ?? "" ); }

		public static int GetInt( string key ) { return GetInt( key, 0 ); }
		public static int GetInt( string key, int defaultValue )
		{
			object v;
			return Values.TryGetValue( key, out v ) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat( string key, float defaultValue )
		{
			object v;
			return Values.TryGetValue( key, out v ) && v is float ? (float)v : defaultValue;
		}

		public static string GetString( string key ) { return GetString( key, "" ); }
		public static string GetString( string key, string defaultValue )
		{
			object v;
			return Values.TryGetValue( key, out v ) && v is string ? (string)v : defaultValue;
		}

		public static void DeleteKey( string key )
		{
			if( Values.Remove( key ) ) Save();
		}
	}
}
