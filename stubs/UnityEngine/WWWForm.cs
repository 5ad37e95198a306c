// Stand-in for the Unity engine: WWWForm, form fields encoded as a real form post
// (application/x-www-form-urlencoded, UTF-8).
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		List<string> m_Names = new List<string>();
		List<string> m_Values = new List<string>();

		public void AddField( string fieldName, string value )
		{
			m_Names.Add( fieldName );
			m_Values.Add( value ?? "" );
		}

		public void AddField( string fieldName, int i ) { AddField( fieldName, i.ToString() ); }

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				for( int i = 0; i < m_Names.Count; i++ )
				{
					if( i > 0 ) sb.Append( '&' );
					sb.Append( HttpUtility.UrlEncode( m_Names[i], Encoding.UTF8 ) ).Append( '=' ).Append( HttpUtility.UrlEncode( m_Values[i], Encoding.UTF8 ) );
				}
				return Encoding.ASCII.GetBytes( sb.ToString() );
			}
		}
	}
}
