public enum ACT_NODE_NAME : sbyte
{
	/// <summary>
	/// Compared by number with ACT_NODE. COLLI is one past the last model node (ACT_NODE.MAX, 52):
	/// the hit is placed at the collision point, not at a node.
	/// </summary>
	NONE = -1,
	COLLI = 52,
}
