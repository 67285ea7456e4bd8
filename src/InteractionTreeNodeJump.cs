using UnityEngine;

public class InteractionTreeNodeJump : InteractionTreeNode
{
    /// <summary>
    /// A node ID, not a list position.
    /// </summary>
    public int _nextNodeID = -1;

    public override void Execute()
    {
        InteractionTreeManager._nextNodeID = _nextNodeID;
    }
}
