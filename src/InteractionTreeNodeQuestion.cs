using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// DialogUIManager.LoadNodeToUI shows one button per answer; the chosen button runs its node.
/// </summary>
public class InteractionTreeNodeQuestion : InteractionTreeNode
{
    public class Answer
    {
        public string _answerText = "";
        public int _answerNextNodeID = -1;
    }

    public List<Answer> _answers = new List<Answer>();

    public override void Execute()
    {
        if (InteractionTreeManager._DEBUG_TREE)
        {
            Debug.Log(_text);
        }
    }
}
