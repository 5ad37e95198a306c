/*
 * Picks the Group_MoveGo or Group_MoveReturn clip for an attack move and hands it to the base
 * StartMove; any other enum value falls back to the return clip.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogGroupMoverScript : AnimLogObjectMoverScript {
    public enum MOVE_TYPE
    {
        ATTACK_GO,
        ATTACK_RETURN,
    }

    public void StartMove(MOVE_TYPE type, Vector3 pos, Vector3 to)
    {
        AnimationState transAnim;
        switch (type)
        {
            case MOVE_TYPE.ATTACK_GO:       transAnim = Anim["Group_MoveGo"]; break;
            case MOVE_TYPE.ATTACK_RETURN:   transAnim = Anim["Group_MoveReturn"]; break;
            default:                        transAnim = Anim["Group_MoveReturn"]; break;
        }

        StartMove(transAnim, pos, to);
    }
}
