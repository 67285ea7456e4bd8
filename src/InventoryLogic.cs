using UnityEngine;

public class InventoryLogic : MonoBehaviour
{
    public static InventoryLogic instance;

    public InventoryTile[] tiles;
    public InventoryTile SelectedSlot;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Puts the item into the first free tile. With no free tile nothing changes.
    /// </summary>
    public void AddItem(InventoryItem item)
    {
        foreach (InventoryTile tile in tiles)
        {
            if (tile.free)
            {
                tile.Add(item);
                return;
            }
        }
    }
}
