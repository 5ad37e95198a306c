/*
 * Adds a TextMesh with bold rich-text settings showing m_str. The renderer then gets the font's
 * material, or a new one, and the named A8 font shader is set on it either way.
 */
using UnityEngine;

public class TextMeshTest : MonoBehaviour
{
	public string m_str;
	// Use this for initialization
	void Start () {
		TextMesh tm = this.gameObject.AddComponent<TextMesh>();
		tm.characterSize = 14;
		tm.lineSpacing = 2;
		tm.richText = true;
		tm.fontStyle = FontStyle.Bold;
		
		tm.text = m_str;

		MeshRenderer mr = this.gameObject.GetComponent<MeshRenderer>();
		mr.material = tm.font != null ? tm.font.material : new Material(Shader.Find("Lormenia/Font/A8 Font Shader"));
		mr.material.shader = Shader.Find("Lormenia/Font/A8 Font Shader");
	}
	
	// Update is called once per frame

	void Update ()
	{
	
	}
}
