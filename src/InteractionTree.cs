/*
 * Holds one dialog tree's nodes in document order. Launch and ExecuteNextNode each load a node
 * into the dialog UI, set InteractionTreeManager._nextNodeID to the ID of the next node in the
 * list (or -1 after the last), and then call that node's Execute. The default flow therefore
 * follows list order, not ID order.
 */
using System.Collections.Generic;
using UnityEngine;


public class InteractionTree
{
    public List<InteractionTreeNode> _nodes = new List<InteractionTreeNode>();
    public string _treeName = "";
    public int _treeID = -1;

    private DialogUIManager _UIManager;

    public void Launch()
    {
        // _UIManager is only set here, so ExecuteNextNode must not run before Launch.
        _UIManager = GameObject.Find("Dialog_Canvas").GetComponent<DialogUIManager>();



        //On charge le premier noeud de l'arbre
        _UIManager.LoadNodeToUI(_nodes[0]);
        if (_nodes.Count > 1)
        {
            // For example, with node IDs [5, 9, 2], the Next button after launch goes to 9. An
            // empty _nodes list throws above at _nodes[0].
            InteractionTreeManager._nextNodeID = _nodes[1]._ID;
        }
        else
        {
            InteractionTreeManager._nextNodeID = -1;
        }

        // Execute runs after _nextNodeID is set, so anything the node writes there replaces the
        // default.
        _nodes[0].Execute();
    }

    /// <summary>
    /// An ID that matches no node leaves the dialog where it is.
    /// </summary>
    public void ExecuteNextNode(int nodeID)
    {
        for (int i = 0; i < _nodes.Count; ++i)
        {
            InteractionTreeNode nextNode = _nodes[i];
            // The first node with a matching ID wins, so a duplicate ID later in the list is never
            // reached by ID.
            if (nextNode._ID == nodeID)
            {
                if (i < _nodes.Count - 1)
                {
                    // With IDs [5, 9, 2], running 9 sets the next ID to 2, and running 2 sets it
                    // to -1.
                    InteractionTreeManager._nextNodeID = _nodes[i + 1]._ID;
                }
                else
                {
                    InteractionTreeManager._nextNodeID = -1;
                }

                _UIManager.LoadNodeToUI(nextNode);
                nextNode.Execute();
                return;
            }
        }

    }
}
