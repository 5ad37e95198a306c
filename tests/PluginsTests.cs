using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class PluginsTests
{
	// Posts one request of the game's through ServerWebAccessScript to a server on 127.0.0.1 that
	// answers with the given status and body and sets a cookie.
	static ServerWebRequest PostTo( int status, string body )
	{
		EngineHost.Reset();
		new GameObject( "ServerWebAccess" ).AddComponent<ServerWebAccessScript>();
		EngineHost.Run( 1 );

		TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
		probe.Start();
		int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
		probe.Stop();
		using( HttpListener listener = new HttpListener() )
		{
			listener.Prefixes.Add( "http://127.0.0.1:" + port + "/" );
			listener.Start();
			Task serve = Task.Run( () => {
				HttpListenerContext ctx = listener.GetContext();
				ctx.Response.StatusCode = status;
				ctx.Response.AppendCookie( new Cookie( "SID", "s" + port ) );
				byte[] reply = Encoding.UTF8.GetBytes( body );
				ctx.Response.OutputStream.Write( reply, 0, reply.Length );
				ctx.Response.Close();
			} );

			ServerWebRequest req = new ServerWebRequest( "http://127.0.0.1:" + port + "/Test.do", new WWWForm(), new System.Collections.Hashtable(), null, ServerConst.RESPONSE_TYPE.UNKNOWN, true );
			ServerWebAccessScript.Receive( req );
			for( int i = 0; i < 1000 && !req.isDone && req.error == null; i++ )
			{
				EngineHost.Run( 1 );
				Thread.Sleep( 5 );
			}
			serve.Wait( 5000 );
			return req;
		}
	}

	[Fact]
	public void HttpErrorStatusBecomesTheRequestsErrorCode()
	{
		ServerWebRequest req = PostTo( 503, "busy" );
		Assert.False( req.isDone );
		Assert.Equal( ServerConst.GetUnknownErrorMessage(), req.error );
		Assert.Equal( 503, req.errorCode );
	}

	[Fact]
	public void SessionCookieOfTheReplyIsKept()
	{
		ServerWebRequest req = PostTo( 200, "{}" );
		Assert.True( req.isDone );
		Assert.Equal( "{}", req.stReturn );
		Assert.StartsWith( "s", ServerWebAccessScript.GetCookieValue( "SID" ) );
	}
}
