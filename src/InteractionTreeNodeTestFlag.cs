using UnityEngine;

public class InteractionTreeNodeTestFlag : InteractionTreeNode
{
    public PublicEnums.DialogFlag _flag;
    public int _nodeIDTRUE;
    public int _nodeIDFALSE;

    /// <summary>
    /// Next then takes the branch of the flag's state.
    /// </summary>
    public override void Execute()
    {
        if (PublicEnums.GetDialogFlag(_flag))
        {
            InteractionTreeManager._nextNodeID = _nodeIDTRUE;
        }
        else
        {
            InteractionTreeManager._nextNodeID = _nodeIDFALSE;
        }
    }
}
