/*
 * Checks how ServerWebAccessScript hands a real HTTP reply back to a ServerWebRequest. PostTo
 * starts the access script, then posts to a LocalServer given a status, a body and a cookie. The
 * two tests read the request's error fields after a 503, and its body and kept cookie after a 200.
 */
using System.Net;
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

		using( LocalServer server = new LocalServer( body ) )
		{
			server.Status = status;
			server.Cookie = new Cookie( "SID", "s" + new System.Uri( server.Url ).Port );
			ServerWebRequest req = new ServerWebRequest( server.Url + "Test.do", new WWWForm(), new System.Collections.Hashtable(), null, ServerConst.RESPONSE_TYPE.UNKNOWN, true );
			ServerWebAccessScript.Receive( req );
			// The request is returned while the server still listens, since the using block
			// disposes the server only after the return value is taken.
			LocalServer.RunUntil( () => req.isDone || req.error != null );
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
