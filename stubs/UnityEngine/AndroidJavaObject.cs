// Stand-in for the Unity engine: AndroidJavaObject, a Java object on Android. This is no Android player:
// calls reach no Java side and return the type's default, but a call that returns text gives an empty
// string, as for a key the Java side does not hold. A Java object read from a field is a blank
// one of these, so the store behind it (the activity) answers unpaid: canMakePayments is false and no
// purchase ever completes.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject( string className, params object[] args ) { }

		public void Call( string methodName, params object[] args ) { }
		public ReturnType Call<ReturnType>( string methodName, params object[] args ) { return NoAnswer<ReturnType>(); }
		public void CallStatic( string methodName, params object[] args ) { }
		public ReturnType CallStatic<ReturnType>( string methodName, params object[] args ) { return NoAnswer<ReturnType>(); }
		static ReturnType NoAnswer<ReturnType>()
		{
			if( typeof( ReturnType ) == typeof( string ) ) return (ReturnType)(object)"";
			return default( ReturnType );
		}
		public FieldType GetStatic<FieldType>( string fieldName )
		{
			if( typeof( FieldType ) == typeof( AndroidJavaObject ) ) return (FieldType)(object)new AndroidJavaObject( fieldName );
			return default( FieldType );
		}
		public void Dispose() { }
	}
}
