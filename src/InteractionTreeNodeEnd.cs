using UnityEngine;

public class InteractionTreeNodeEnd : InteractionTreeNode
{
    /// <summary>
    /// Closes the dialog; input goes back to play once the panel has faded out.
    /// </summary>
    public override void Execute()
    {
        GameObject.Find("Dialog_Canvas").GetComponent<DialogUIManager>().HideUI();
    }
}
