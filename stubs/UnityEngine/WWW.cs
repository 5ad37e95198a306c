// Stand-in for the Unity engine: WWW, a real HTTP request through .NET (file:// read from disk),
// done in the background; a coroutine that yields it resumes once it is done.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		string m_Url;
		Task m_Task;
		byte[] m_Bytes;
		string m_Error;

		public WWW( string url )
		{
			m_Url = url;
			m_Task = Task.Run( () => Fetch() );
		}

		void Fetch()
		{
			try
			{
				if( m_Url.StartsWith( "file://", StringComparison.OrdinalIgnoreCase ) )
				{
					m_Bytes = File.ReadAllBytes( new Uri( m_Url ).LocalPath );
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage( HttpMethod.Get, m_Url );
				using( HttpResponseMessage response = s_Client.SendAsync( request ).GetAwaiter().GetResult() )
				{
					m_Bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if( !response.IsSuccessStatusCode ) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch( Exception e )
			{
				Exception inner = e;
				while( inner.InnerException != null ) inner = inner.InnerException;
				m_Error = inner.Message;
			}
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString( bytes ); } }

		// Engine asset bundles are not written: the download yields none.
		public AssetBundle assetBundle { get { return null; } }

		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload( string url, int version ) { return new WWW( url ); }

		public static string EscapeURL( string s ) { return System.Web.HttpUtility.UrlEncode( s, Encoding.UTF8 ); }
		public static string UnEscapeURL( string s ) { return System.Web.HttpUtility.UrlDecode( s, Encoding.UTF8 ); }
	}
}
