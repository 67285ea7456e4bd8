using System;
using UnityEngine;
using cakeslice;

/// <summary>
/// Something in the world that a left click runs, in player mode, while the pointer is on it. It
/// reacts only while its object is on the interaction layer; its Outline, where it has one, shows
/// while it is pointed at.
/// </summary>
public class Interactable : MonoBehaviour
{
    public const int InteractionLayer = 8;

    public Action callback;
    public string description;

    private bool pointed;

    private void OnMouseEnter()
    {
        pointed = gameObject.layer == InteractionLayer;
        ShowOutline(pointed);
    }

    private void OnMouseExit()
    {
        pointed = false;
        ShowOutline(false);
    }

    void ShowOutline(bool show)
    {
        Outline outline = GetComponent<Outline>();
        if (outline != null)
        {
            outline.enabled = show;
        }
    }

    private void Update()
    {
        if (pointed && gameObject.layer == InteractionLayer && InputManager.instance.Mode == InputMode.player && Input.GetKeyDown(KeyCode.Mouse0))
        {
            callback();
        }
    }
}
