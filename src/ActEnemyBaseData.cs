/*
 * Holds an enemy's two push values. The second constructor sets both of them directly.
 */
using System;

[Serializable]
public class ActEnemyBaseData : ActCharacterBaseData
{
    public float numPushedPL;
    public float numPushPL;

    public ActEnemyBaseData()
    {
    }

    public ActEnemyBaseData(float _num_pushed_pl, float _num_push_pl)
    {
        this.numPushedPL = _num_pushed_pl;
        this.numPushPL = _num_push_pl;
    }
}
