// Stand-in for the UnityHTTP library (namespace HTTP): the header list of a Request or Response,
// one value a name, names compared without regard to case.
using System;
using System.Collections.Generic;

namespace HTTP
{
	public class Headers
	{
		Dictionary<string, string> m_values = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

		public ICollection<string> Keys { get { return m_values.Keys; } }

		public void Set( string name, string value )
		{
			m_values[name] = value;
		}

		public string Get( string name )
		{
			string value;
			return m_values.TryGetValue( name, out value ) ? value : null;
		}
	}
}
