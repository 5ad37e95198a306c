/*
 * Plain holders with no binary read or write: ActEnemyAiData pairs a motion state with an AI type,
 * and ActEnemyBossParts pairs a node with a radius.
 */
using System;

[Serializable]
public class ActEnemyAiData {
	public ACT_MOTION_EN_STATE mot_state;
    public ACT_AI_TYPE ai_type;

	public ActEnemyAiData() {	}
    public ActEnemyAiData(
        					ACT_MOTION_EN_STATE _mot_state,
							ACT_AI_TYPE _ai_type) {
							mot_state = _mot_state;
							ai_type = _ai_type;
							}
}

[Serializable]
public class ActEnemyBossParts {
	public ACT_NODE node;
	public float  radius;

	public ActEnemyBossParts() {	}
	public ActEnemyBossParts(
		ACT_NODE _node,
		float _radius ) {
		node = _node;
		radius = _radius;
	}
}
