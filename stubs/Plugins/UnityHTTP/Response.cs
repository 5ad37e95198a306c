// Stand-in for the UnityHTTP library (namespace HTTP): Response holds the status, headers and body
// of a finished Request.
using System.IO;
using System.Net;
using System.Text;

namespace HTTP
{
	public class Response
	{
		public int status;
		public Headers headers = new Headers();
		byte[] m_bytes;

		public byte[] Bytes { get { return m_bytes; } }
		public string Text { get { return Encoding.UTF8.GetString( m_bytes ); } }

		internal Response( HttpWebResponse webResponse )
		{
			status = (int)webResponse.StatusCode;
			foreach( string name in webResponse.Headers.AllKeys ) {
				headers.Set( name, webResponse.Headers[name] );
			}
			using( Stream stream = webResponse.GetResponseStream() )
			using( MemoryStream memory = new MemoryStream() ) {
				stream.CopyTo( memory );
				m_bytes = memory.ToArray();
			}
		}
	}
}
