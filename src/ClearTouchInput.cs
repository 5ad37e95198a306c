/*
 * Coroutine that places a transparent 4096×4096 button on the GUI layer at z -9.9, parented here,
 * to swallow touches. It keeps the button for one frame and then destroys it.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("")]
public class ClearTouchInput : MonoBehaviour 
{
    public IEnumerator Clear() 
	{
		GameObject  Object = new GameObject("Block Input");
		Object.layer = LayerMask.NameToLayer("GUI");
		Object.transform.position = Vector3.zero;
		Object.transform.Translate( 0.0f, 0.0f, -9.9f );
		Object.transform.parent = transform;
		
		UIButton	  Button = Object.AddComponent<UIButton>();
		Button.width = 4096;
		Button.height = 4096;
		Button.autoResize = true;
		Button.SetColor( Color.clear );
		Button = null;
		
		MeshRenderer	  Renderer = Object.GetComponent<MeshRenderer>();
		Renderer.material.shader = Shader.Find("Sprite/Vertex Colored, Fast");
		Renderer = null;
		
		Object.SetActive( true );
		
		// Waits one frame so the blocker is present for one frame before it is removed.
		yield return null;
		
		Destroy( Object );
		Object = null;
    }
}
