/*
 * Drives one inventory slot's visuals. Add copies an item's name, image and description into the
 * tile's own item and shows the slot, and Remove hides it and marks it free. Pointer enter and
 * exit set a hover flag, and a left click while hovered calls Select; the hover and selection
 * flags together pick one of four background sprites. Select records the tile as InventoryLogic's
 * selected slot, deselecting the previous one, and writes the item's text into IngameMenu. Free
 * tiles ignore hover and clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class InventoryTile : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public Image backgroundSlot;

    public Sprite normal;
    public Sprite normal_highlighted;

    public Sprite selected;
    public Sprite selected_highlighted;

    public Image ItemSlot;

    /// <summary>
    /// The two flags give four sprites: neither uses normal, hover only uses normal_highlighted,
    /// selection only uses selected, and both use selected_highlighted.
    /// </summary>
    private bool Selected;
    private bool Highlighted;

    public InventoryItem myItem;
    public bool free;

    private void Start()
    {
        
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Mouse0) && !free && Highlighted)
            Select();
    }

    /// <summary>
    /// Fields are copied into the tile's existing myItem rather than storing the passed item, so
    /// myItem must already be assigned.
    /// </summary>
    public void Add(InventoryItem item)
    {
        myItem.ItemName = item.ItemName;
        myItem.InvImage = item.InvImage;
        myItem.Description = item.Description;

        myItem.GetComponent<Image>().sprite = myItem.InvImage;

        free = false;

        backgroundSlot.gameObject.SetActive(true);
        ItemSlot.gameObject.SetActive(true);
    }

    public void Remove()
    {
        free = true;
        // Clearing Highlighted means a refilled tile can't be selected by a click until the
        // pointer enters it again.
        Highlighted = false;

        backgroundSlot.gameObject.SetActive(false);
        ItemSlot.gameObject.SetActive(false);
    }
    public void Select()
    {
        Selected = true;

        if (Highlighted)
            backgroundSlot.sprite = selected_highlighted;
        else
            backgroundSlot.sprite = selected;

        // Keeps one tile selected: the previous tile reverts to its unselected sprite, and a
        // repeat click on this tile skips DeSelect.
        if (InventoryLogic.instance.SelectedSlot != null && InventoryLogic.instance.SelectedSlot != this)
            InventoryLogic.instance.SelectedSlot.DeSelect();

        InventoryLogic.instance.SelectedSlot = this;

        IngameMenu.instance.Item_Name.text = myItem.ItemName;
        IngameMenu.instance.Item_Description.text = myItem.Description;
    }

    public void DeSelect()
    {
        Selected = false;

        if (Highlighted)
            backgroundSlot.sprite = normal_highlighted;
        else
            backgroundSlot.sprite = normal;
    }

    private void Highlight()
    {
        Highlighted = true;

        if (Selected)
            backgroundSlot.sprite = selected_highlighted;
        else
            backgroundSlot.sprite = normal_highlighted;
    }
    private void DeHighlight()
    {
        Highlighted = false;

        if (Selected)
            backgroundSlot.sprite = selected;
        else
            backgroundSlot.sprite = normal;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (!free)
            Highlight();
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (!free)
            DeHighlight();
    }
}
