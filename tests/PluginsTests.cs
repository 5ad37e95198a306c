using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class PluginsTests
{
	// A one-request HTTP server on 127.0.0.1: answers with the given status and body, sets a
	// cookie, and hands back the request body it received.
	class LocalServer : System.IDisposable
	{
		HttpListener m_listener = new HttpListener();
		Thread m_thread;
		public string url;
		public string received;

		public LocalServer( int status, string body )
		{
			for( int port = 18080; ; port++ ) {
				try {
					m_listener = new HttpListener();
					m_listener.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
					m_listener.Start();
					url = "http://127.0.0.1:" + port + "/Test.do";
					break;
				} catch( HttpListenerException ) {
				}
			}
			m_thread = new Thread( () => {
				HttpListenerContext context = m_listener.GetContext();
				using( StreamReader reader = new StreamReader( context.Request.InputStream ) ) received = reader.ReadToEnd();
				context.Response.StatusCode = status;
				context.Response.AppendCookie( new Cookie( "SID", "abc" ) );
				byte[] bytes = Encoding.UTF8.GetBytes( body );
				context.Response.OutputStream.Write( bytes, 0, bytes.Length );
				context.Response.Close();
			} );
			m_thread.IsBackground = true;
			m_thread.Start();
		}

		public void Dispose()
		{
			m_listener.Close();
		}
	}

	static ServerWebRequest Post( string url )
	{
		EngineHost.Reset();
		new GameObject( "ServerWebAccess" ).AddComponent<ServerWebAccessScript>();
		WWWForm form = new WWWForm();
		form.AddField( "id", 7 );
		ServerWebRequest req = new ServerWebRequest( url, form, new System.Collections.Hashtable(), null, ServerConst.RESPONSE_TYPE.UNKNOWN, true );
		ServerWebAccessScript.Receive( req );
		for( int i = 0; i < 500 && !req.isDone && req.error == null; i++ ) {
			EngineHost.Run( 1 );
			Thread.Sleep( 10 );
		}
		return req;
	}

	[Fact]
	public void ServerWebAccessPostsTheFormAndReturnsTheReplyAndCookie()
	{
		using( LocalServer server = new LocalServer( 200, "{\"res_code\":0}" ) ) {
			ServerWebRequest req = Post( server.url );
			Assert.True( req.isDone );
			Assert.Equal( "{\"res_code\":0}", req.stReturn );
			Assert.StartsWith( "id=7&_tm_=", server.received );
			Assert.Equal( "abc", ServerWebAccessScript.GetCookieValue( "SID" ) );
		}
	}

	[Fact]
	public void ServerWebAccessReportsAnHttpErrorStatusAsTheErrorCode()
	{
		using( LocalServer server = new LocalServer( 503, "busy" ) ) {
			ServerWebRequest req = Post( server.url );
			Assert.False( req.isDone );
			Assert.Equal( ServerConst.GetUnknownErrorMessage(), req.error );
			Assert.Equal( 503, req.errorCode );
		}
	}
}
