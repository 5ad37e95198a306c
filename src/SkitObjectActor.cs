/*
 * Stage actor sprite. SetActorPose loads its texture pair, hides it and marks it set up. MoveTo
 * places it, shows it and glides it toward a target, and SetActorActive tints it. Movement runs in
 * FixedUpdate only after setup. Each step moves a fixed fraction of the remaining distance, so the
 * actor slows as it nears the target.
 */
using System;
using UnityEngine;

public class SkitObjectActor : SkitObjectBase
{
	private const string			c_Directory = "Skit/Textures/";
	public SimpleSprite				m_Sprite;
	public float					m_MoveSpeed = 4.0f;
	public float					m_Threshold = 0.01f;

	private bool					m_Setup = false;
	private bool					m_Move = false;
	private Vector3					m_Target = Vector3.zero;
	private Action					m_MoveEndAction;

	private void FixedUpdate ()
	{
		if (m_Setup == true)
		{
			if (m_Move == true)
			{
				// Each step covers deltaTime × m_MoveSpeed of the remaining gap; at the default
				// speed of 4 and a 0.02-second step, that is 8%, so a gap of 100 becomes 92.
				Vector3 pos = damp (transform.localPosition, m_Target, Time.deltaTime * m_MoveSpeed);
				// The move ends only when both the x and the y step are within m_Threshold; z is
				// not checked. The position then snaps to the target, and the callback runs once
				// and is cleared.
				if (Mathf.Abs (pos.x - transform.localPosition.x) <= m_Threshold)
				{
					if (Mathf.Abs (pos.y - transform.localPosition.y) <= m_Threshold)
					{
						transform.localPosition = m_Target;
						m_Move = false;
						if (m_MoveEndAction != null)
						{
							m_MoveEndAction ();
							m_MoveEndAction = null;
						}
					}
					else
					{
						transform.localPosition = pos;
					}
				}
				else
				{
					transform.localPosition = pos;
				}
			}
		}
	}

	public void MoveTo (Vector3 firstPosition, Vector3 targetPosition, Action endAction)
	{
		transform.localPosition = firstPosition;
		m_Target = targetPosition;
		m_Move = true;
		m_MoveEndAction = endAction;
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		// The renderer is enabled here because SetActorPose disables it, so an actor stays hidden
		// until its first move.
		meshRenderer.enabled = true;
	}

	public void SetActorActive (int actorId, bool actorActive)
	{
		// Active actors draw untinted in white; inactive ones are tinted gray.
		m_Sprite.Color = actorActive == true ? Color.white : Color.gray;
	}

	public void SetActorPose (int actorId, int actorPose)
	{
		// The texture name is "s" plus actorId / 10, zero-padded to five digits; actorId 2013
		// gives "s00201" and "s00201_a".
		string code = "s" + (actorId / 10).ToString ("00000");
		string texture_code = code + "_a";
		UnityEngine.Object texture = ResourceManager.Load (c_Directory + code, typeof(Texture2D));
		UnityEngine.Object texture_a = ResourceManager.Load (c_Directory + texture_code, typeof(Texture2D));
		// If either texture is missing, both switch to the fixed default pair, so the colour and
		// _a textures always come from the same pair.
		if ((texture == null) || (texture_a == null))
		{
			texture = ResourceManager.Load ("Skit/Textures/s20100", typeof(Texture2D));
			texture_a = ResourceManager.Load ("Skit/Textures/s20100_a", typeof(Texture2D));
		}
		Texture2D tex = texture as Texture2D;
		Texture2D tex_a = texture_a as Texture2D;
		m_Sprite.SetSize (tex.width, tex.height);
		m_Sprite.SetUVs (new Rect (0.0f, 0.0f, 1.0f, 1.0f));
		m_Sprite.SetAnchor (SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER);
        
		MeshRenderer meshRenderer = GetComponent<MeshRenderer> ();
		// Each call builds a new material, with the colour texture in _MainTex and the _a texture
		// in _A.
		Shader shader = Shader.Find ("Lormenia/Constant color and alpha");
		meshRenderer.material = new Material (shader);
		meshRenderer.material.SetTexture ("_MainTex", tex);
		meshRenderer.material.SetTexture ("_A", tex_a);
		meshRenderer.enabled = false;
        
		m_Setup = true;
	}

	private static Vector3 damp (Vector3 currentPosition, Vector3 targetPosition, float dampConst)
	{
		return currentPosition + (targetPosition - currentPosition) * dampConst;
	}
}
