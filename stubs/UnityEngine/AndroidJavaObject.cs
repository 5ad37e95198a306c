// Stand-in for the Unity engine: AndroidJavaObject, a Java object on Android. This is no Android player:
// calls reach no Java side and return the type's default.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject( string className, params object[] args ) { }

		public void Call( string methodName, params object[] args ) { }
		public ReturnType Call<ReturnType>( string methodName, params object[] args ) { return default( ReturnType ); }
		public void CallStatic( string methodName, params object[] args ) { }
		public ReturnType CallStatic<ReturnType>( string methodName, params object[] args ) { return default( ReturnType ); }
		public FieldType Get<FieldType>( string fieldName ) { return default( FieldType ); }
		public FieldType GetStatic<FieldType>( string fieldName ) { return default( FieldType ); }
		public void Dispose() { }
	}
}
