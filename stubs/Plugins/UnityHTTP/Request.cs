// Stand-in for the UnityHTTP library (namespace HTTP): Request sends one HTTP request through .NET's
// HttpWebRequest on a thread of its own, off the player loop's thread, and the caller polls isDone.
// An HTTP error status comes back as the System.Net.WebException that HttpWebRequest throws.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace HTTP
{
	public class Request
	{
		public enum State
		{
			Waiting,
			Reading,
			Ready,
		}

		public static CookieContainer cookies = new CookieContainer();

		public string method;
		public Uri uri;
		public byte[] bytes;
		public Headers headers = new Headers();
		public string proxy_addr;
		public int proxy_port;

		public Response response;
		public Exception exception;

		volatile bool m_isDone;
		volatile State m_state = State.Waiting;
		HttpWebRequest m_webRequest;

		public bool isDone { get { return m_isDone; } }
		public State state { get { return m_state; } }

		public Request( string method, string uri )
		{
			this.method = method;
			this.uri = new Uri( uri );
		}

		public void Send()
		{
			m_isDone = false;
			m_state = State.Waiting;
			Thread thread = new Thread( Run );
			thread.IsBackground = true;
			thread.Start();
		}

		public void Abort()
		{
			HttpWebRequest webRequest = m_webRequest;
			if( webRequest != null ) webRequest.Abort();
		}

		void Run()
		{
			try {
#pragma warning disable SYSLIB0014
				HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create( uri );
#pragma warning restore SYSLIB0014
				webRequest.Method = method;
				webRequest.CookieContainer = cookies;
				if( !string.IsNullOrEmpty( proxy_addr ) ) webRequest.Proxy = new WebProxy( proxy_addr, proxy_port );
				foreach( string name in headers.Keys ) {
					string value = headers.Get( name );
					switch( name.ToLowerInvariant() ) {
					case "content-type": webRequest.ContentType = value; break;
					case "content-length": break;
					case "user-agent": webRequest.UserAgent = value; break;
					default: webRequest.Headers[name] = value; break;
					}
				}
				m_webRequest = webRequest;
				if( bytes != null ) {
					webRequest.ContentLength = bytes.Length;
					using( Stream stream = webRequest.GetRequestStream() ) stream.Write( bytes, 0, bytes.Length );
				}
				using( HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse() ) {
					m_state = State.Reading;
					response = new Response( webResponse );
				}
			} catch( Exception e ) {
				exception = e;
			}
			m_state = State.Ready;
			m_isDone = true;
		}
	}
}
