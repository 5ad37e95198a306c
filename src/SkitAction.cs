/*
 * Steps of a skit that act on a SkitStageScript. Setup gives an action its stage and rearms it.
 * Each Execute call runs ExecuteFirst on the first call only and returns ExecuteImpl, which is
 * true once the step is done. Steps that keep the base ExecuteImpl are done on their first call.
 * Message, move and shake steps finish when the stage invokes the callback they passed.
 */
using UnityEngine;

public class SkitAction {
	public void Setup(SkitStageScript stage) {
		Stage = stage;
		// Resetting the flag lets the same action be set up again and send its stage request anew.
		m_FirstUpdate = true;
	}
	public bool Execute() {
		if(m_FirstUpdate) {
			m_FirstUpdate = false;
			ExecuteFirst();
		}
		return ExecuteImpl();
	}

	protected SkitStageScript Stage {
		get;
		private set;
	}

	protected SkitAction() {}

	protected virtual void ExecuteFirst() {  }
	protected virtual bool ExecuteImpl() { return true; }
	
	private bool m_FirstUpdate = true;
}

public class SkitActionMessage : SkitAction {
	public SkitActionMessage(int actor1Id, int actor2Id, float messageSpeed, int messageId) {
		m_Actor1Id = actor1Id;
		m_Actor2Id = actor2Id;
		m_MessageSpeed = messageSpeed;
		m_MessageId = messageId;
	}
	protected override void ExecuteFirst() {
		// Cleared before the push, not after, so a callback fired inside PushMessage is not lost
		// and a rerun waits again.
		m_MessageEnd = false;
		Stage.PushMessage(m_Actor1Id, m_Actor2Id, m_MessageSpeed, m_MessageId, () => { m_MessageEnd = true; });
	}
	protected override bool ExecuteImpl() {
		return m_MessageEnd;
	}
	
	private int m_Actor1Id;
	private int m_Actor2Id;
	private float m_MessageSpeed;
	private int m_MessageId;
	private bool m_MessageEnd;
}

public class SkitActionActive : SkitAction {
	public SkitActionActive(int actorId, bool actorActive) {
		m_ActorId = actorId;
		m_ActorActive = actorActive;
	}
	/// <summary>
	/// No ExecuteImpl override, so this step is done on the same call that applies it.
	/// </summary>
	protected override void ExecuteFirst() {
		Stage.PushActorActive(m_ActorId, m_ActorActive);
	}
	private int m_ActorId;
	private bool m_ActorActive;
}

public class SkitActionPose : SkitAction {
	public SkitActionPose(int actorId, int actorPose) {
		m_ActorId = actorId;
		m_ActorPose = actorPose;
	}
	protected override void ExecuteFirst() {
		Stage.PushActorPose(m_ActorId, m_ActorPose);
	}
	private int m_ActorId;
	private int m_ActorPose;
}

public class SkitActionMove : SkitAction {
	public SkitActionMove(int actorId, int fromPosition, int toPosition) {
		m_ActorId = actorId;
		m_FromPosition = fromPosition;
		m_ToPosition = toPosition;
	}
	protected override void ExecuteFirst() {
		m_MoveEnd = false;
		Stage.PushActorMove(m_ActorId, m_FromPosition, m_ToPosition, () => { m_MoveEnd = true; });
	}
	protected override bool ExecuteImpl() {
		return m_MoveEnd;
	}
	private int m_ActorId;
	private int m_FromPosition;
	private int m_ToPosition;
	private bool m_MoveEnd;
}

public class SkitActionShake : SkitAction {
	public SkitActionShake(int swing, float time) {
		m_Swing = swing;
		m_Time = time;
	}
	protected override void ExecuteFirst() {
		m_ShakeEnd = false;
		Stage.PushShake(m_Swing, m_Time, () => { m_ShakeEnd = true; });
		}
	protected override bool ExecuteImpl() {
		return m_ShakeEnd;
	}
	private int m_Swing;
	private float m_Time;
	private bool m_ShakeEnd;
}
