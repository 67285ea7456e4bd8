/*
 * Base type for dialog tree nodes. Each node has display text, an ID used to reach it, and an
 * Execute step that runs after the node is shown.
 */
using UnityEngine;


public abstract class InteractionTreeNode
{
    public string _text = "";
    public int _ID = -1;

    public abstract void Execute();
}
