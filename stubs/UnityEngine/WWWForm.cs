// Stand-in for the Unity engine: WWWForm, form fields encoded as a real form post
// (application/x-www-form-urlencoded, or multipart/form-data once binary data is added).
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		List<string> m_Names = new List<string>();
		List<byte[]> m_Values = new List<byte[]>();
		List<string> m_FileNames = new List<string>();
		List<string> m_Types = new List<string>();
		bool m_Multipart;
		string m_Boundary = "----" + System.Guid.NewGuid().ToString( "N" ).Substring( 0, 20 );

		public void AddField( string fieldName, string value ) { AddField( fieldName, value, Encoding.UTF8 ); }

		public void AddField( string fieldName, string value, Encoding e )
		{
			m_Names.Add( fieldName );
			m_Values.Add( e.GetBytes( value ?? "" ) );
			m_FileNames.Add( null );
			m_Types.Add( "text/plain; charset=\"" + e.WebName + "\"" );
		}

		public void AddField( string fieldName, int i ) { AddField( fieldName, i.ToString() ); }

		public void AddBinaryData( string fieldName, byte[] contents ) { AddBinaryData( fieldName, contents, null, null ); }

		public void AddBinaryData( string fieldName, byte[] contents, string fileName ) { AddBinaryData( fieldName, contents, fileName, null ); }

		public void AddBinaryData( string fieldName, byte[] contents, string fileName, string mimeType )
		{
			m_Multipart = true;
			m_Names.Add( fieldName );
			m_Values.Add( contents );
			m_FileNames.Add( fileName ?? fieldName + ".dat" );
			m_Types.Add( mimeType ?? "application/octet-stream" );
		}

		public Hashtable headers
		{
			get
			{
				Hashtable h = new Hashtable();
				h["Content-Type"] = m_Multipart ? "multipart/form-data; boundary=\"" + m_Boundary + "\"" : "application/x-www-form-urlencoded";
				return h;
			}
		}

		public byte[] data
		{
			get
			{
				MemoryStream ms = new MemoryStream();
				if( m_Multipart )
				{
					for( int i = 0; i < m_Names.Count; i++ )
					{
						Write( ms, "--" + m_Boundary + "\r\n" );
						Write( ms, "Content-Type: " + m_Types[i] + "\r\n" );
						Write( ms, "Content-disposition: form-data; name=\"" + m_Names[i] + "\"" );
						if( m_FileNames[i] != null ) Write( ms, "; filename=\"" + m_FileNames[i] + "\"" );
						Write( ms, "\r\n\r\n" );
						ms.Write( m_Values[i], 0, m_Values[i].Length );
						Write( ms, "\r\n" );
					}
					Write( ms, "--" + m_Boundary + "--\r\n" );
				}
				else
				{
					for( int i = 0; i < m_Names.Count; i++ )
					{
						if( i > 0 ) Write( ms, "&" );
						Write( ms, System.Web.HttpUtility.UrlEncode( m_Names[i], Encoding.UTF8 ) );
						Write( ms, "=" );
						Write( ms, System.Web.HttpUtility.UrlEncode( m_Values[i] ) );
					}
				}
				return ms.ToArray();
			}
		}

		static void Write( MemoryStream ms, string s )
		{
			byte[] b = Encoding.UTF8.GetBytes( s );
			ms.Write( b, 0, b.Length );
		}
	}
}
