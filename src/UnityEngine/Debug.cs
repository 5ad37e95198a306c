/*
 * Declares a UnityEngine.Debug class in the project whose logging, drawing, break and console
 * methods all have empty bodies. A type declared in source is preferred over a same-named type
 * from a referenced assembly, so calls that resolve to UnityEngine.Debug reach these no-ops.
 * Without OVERWRITE_UNITY_DEBUG, the calls and the evaluation of their arguments are removed as
 * well.
 */
using System.Diagnostics;
using System;

namespace UnityEngine
{
	/// <summary>
	/// Unityエンジンの追加デバックロギング
	/// </summary>
	public static class Debug
	{
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void Log( object message )
		{
		}
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void Log( object message, UnityEngine.Object context )
		{
		}

		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogError( object message )
		{
		}
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogError( object message, UnityEngine.Object context )
		{
		}

		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogException( Exception exception )
		{
		}
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogException( Exception exception, UnityEngine.Object context )
		{
		}

		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogWarning( object message )
		{
		}
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void LogWarning( object message, UnityEngine.Object context )
		{
		}

		/// <summary>
		/// Default parameters let DrawLine and DrawRay be called with just two points.
		/// </summary>
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void DrawLine( Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f, bool depthTest = true  )
		{
		}
		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void DrawRay( Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f, bool depthTest = true  )
		{
		}

		/// <summary>
		/// Break has no Conditional attribute, so calls to it stay compiled even without the
		/// symbol, but they do nothing.
		/// </summary>
		public static void Break()
		{
		}

		[Conditional("OVERWRITE_UNITY_DEBUG")]
		public static void ClearDeveloperConsole(){}
	}
}//UnityEngine
