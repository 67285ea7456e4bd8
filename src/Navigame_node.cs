/*
 * One clickable node of the navigation minigame. Hovering tints its Image green if it is correct
 * and red if not, and leaving clears the tint. A left click while hovered reports the node to
 * Navigationminigame.SelectNode and, for a correct node, advances the stage. Selected nodes ignore
 * pointer events, so their colour stays.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Navigame_node : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool highlighted;
    private Image img;

    public bool correct, routenode, selected;

    private void Awake()
    {
        img = GetComponent<Image>();
    }

    private void Update()
    {
        if (highlighted && Input.GetKeyDown(KeyCode.Mouse0))
            Select();

    }

    void Select()
    {
        selected = true;
        Navigationminigame.instance.SelectNode(this);
        if (correct)
            Navigationminigame.instance.NextStage();
    }

    public void DeSelect()
    {
        selected = false;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (selected)
            return;
        highlighted = true;
        if (correct)
            img.color = Color.green;
        else
            img.color = Color.red;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        if (selected)
            return;
        highlighted = false;
        img.color = Color.clear;
    }

    public void ManualDeHighlight()
    {
        highlighted = false;
        img.color = Color.clear;
    }
    /// <summary>
    /// Called from SelectNode. Blue marks route nodes and takes precedence over the correct or
    /// wrong colour, and setting selected stops hover events from clearing it.
    /// </summary>
    public void ManualSelectHighlight()
    {
        selected = true; 
        highlighted = true;
        if(routenode)
            img.color = Color.blue;
        else if (correct)
            img.color = Color.green;
        else
            img.color = Color.red;
            
    }
}
