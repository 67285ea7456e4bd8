using UnityEngine;

public class InteractionTreeNodeSetFlag : InteractionTreeNode
{
    public PublicEnums.DialogFlag _flag;
    public bool _state;

    public override void Execute()
    {
        PublicEnums.SetDialogFlag(_flag, _state);
    }
}
