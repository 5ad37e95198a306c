using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

// A server on this machine (127.0.0.1, a free port) for the game's HTTP in the tests: answers each
// request with the reply given for its path and keeps the paths and bodies asked for, in order.
sealed class LocalServer : System.IDisposable
{
	HttpListener m_Listener = new HttpListener();
	public string Url;
	public List<string> Paths = new List<string>();
	public List<string> Bodies = new List<string>();
	public int Status = 200;
	public Cookie Cookie;

	public LocalServer( System.Func<string, string> reply )
	{
		TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
		probe.Start();
		int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		m_Listener.Prefixes.Add( Url );
		m_Listener.Start();
		Task.Run( () => {
			while( m_Listener.IsListening )
			{
				HttpListenerContext ctx;
				try { ctx = m_Listener.GetContext(); } catch { return; }
				string path = ctx.Request.Url.AbsolutePath;
				lock( Paths )
				{
					Paths.Add( path );
					Bodies.Add( new StreamReader( ctx.Request.InputStream ).ReadToEnd() );
				}
				ctx.Response.StatusCode = Status;
				if( Cookie != null ) ctx.Response.AppendCookie( Cookie );
				byte[] bytes = Encoding.UTF8.GetBytes( reply( path ) );
				ctx.Response.OutputStream.Write( bytes, 0, bytes.Length );
				ctx.Response.Close();
			}
		} );
	}

	public LocalServer( string reply ) : this( path => reply ) {}

	// Runs frames of the player loop until done (five seconds at the most).
	public static void RunUntil( System.Func<bool> done )
	{
		for( int i = 0; i < 1000 && !done(); i++ )
		{
			EngineHost.Run( 1 );
			Thread.Sleep( 5 );
		}
	}

	// The game's server access as its global object holds it: the back key, HTTP and the request queue.
	public static GameObject StartAccess()
	{
		PlayerPrefs.SetInt( ServerComWork.UserPreferences.m_keyLanguage, 0 );
		GameObject go = new GameObject( "ServerWebAccess" );
		go.AddComponent<QuitManager>();
		go.AddComponent<ServerWebAccessScript>();
		go.AddComponent<ServerWebAccessMain>();
		EngineHost.Run( 1 );
		return go;
	}

	public void Dispose() { m_Listener.Close(); }
}
