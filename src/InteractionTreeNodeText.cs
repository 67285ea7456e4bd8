/*
 * Plain text node. Its Execute only logs the text, and only when
 * InteractionTreeManager._DEBUG_TREE is true.
 */
using UnityEngine;



public class InteractionTreeNodeText : InteractionTreeNode
{
    public override void Execute()
    {
        if (InteractionTreeManager._DEBUG_TREE)
        {
            Debug.Log(_text);
        }
    }
}
