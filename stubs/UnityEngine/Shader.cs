// Stand-in for the Unity engine: Shader, found by name; compiles and draws nothing.
namespace UnityEngine
{
	public class Shader : Object
	{
		public static int globalMaximumLOD { get; set; }


		public static Shader Find( string name )
		{
			Shader s = new Shader();
			s.name = name;
			return s;
		}
	}
}
