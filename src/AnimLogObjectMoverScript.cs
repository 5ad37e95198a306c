/*
 * Replays a canned move animation between any two points. StartMove samples the clip's final local
 * position and builds a matrix that maps it onto the path from pos to to. GetCurrentPos then maps
 * the current animated position through that matrix.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogObjectMoverScript : MonoBehaviour {
    protected Matrix4x4  m_AnimToWorld;


    /// <summary>
    /// 以下はAnimation FrameScript 参照用       
    /// </summary>
    public Animation Anim
    {
        get
        {
            return GetComponent<Animation>();
        }
    }

    public void StartMove(AnimationState transAnim, Vector3 pos, Vector3 to)
    {
        Animation anime = Anim;

        Vector3 direction = to - pos;
        Matrix4x4 scale_direction = Matrix4x4.Scale(direction);
        Matrix4x4 trans_seed = Matrix4x4.TRS(pos, Quaternion.identity, Vector3.one);

        anime.Play(transAnim.name);
        // Jumping to the clip's end and sampling reads its final offset; time is then reset so
        // playback starts from the beginning.
        transAnim.time = transAnim.length;
        anime.Sample();
        transAnim.time = 0.0f;

        Vector3 scale_Anim = anime.transform.localPosition;
        // Zero components are replaced by 1 so the inverse below never divides by zero.
        if (scale_Anim.x == 0.0f)
        {
            scale_Anim.x = 1.0f;
        }
        if (scale_Anim.y == 0.0f)
        {
            scale_Anim.y = 1.0f;
        }
        if (scale_Anim.z == 0.0f)
        {
            scale_Anim.z = 1.0f;
        }

        Vector3 scale_Anim_Inverse = new Vector3(1.0f / scale_Anim.x, 1.0f / scale_Anim.y, 1.0f / scale_Anim.z);
        Matrix4x4 scale_matrix_Inverse = Matrix4x4.Scale(scale_Anim_Inverse);

        // Example with clip end (2,0,0), pos (1,0,0) and to (5,0,0): local x 2 maps to 2 × 1/2 × 4
        // + 1 = 5, and halfway x 1 maps to 3.
        m_AnimToWorld = trans_seed * scale_direction * scale_matrix_Inverse;
    }

    public Vector3 GetCurrentPos()
    {
        Vector3 start_pos = transform.localPosition;

        Vector3 current_pos = m_AnimToWorld.MultiplyPoint3x4(start_pos);

        return current_pos;
    }

    public bool IsEnd()
    {
        Animation anim = Anim;
        if (anim != null && anim.isPlaying)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
}
