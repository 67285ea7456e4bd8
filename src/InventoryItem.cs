using UnityEngine;

public class InventoryItem : MonoBehaviour
{
    public string ItemName;
    public Sprite InvImage;
    public string Description;
}
