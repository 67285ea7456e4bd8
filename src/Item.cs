/*
 * Makes a scene object collectable through its Interactable callback, which adds myItem to the
 * inventory and sets a dialog flag; Update can spin the object around the world up axis.
 */
using UnityEngine;



public class Item : MonoBehaviour
{
    public int amount = 1;
    public float Rotationspeed;

    public InventoryItem myItem;

    public bool rotate;
    public bool deleteOnPickup;

    public PublicEnums.DialogFlag Flag;
    private void Start()
    {
        GetComponent<Interactable>().callback = CollectItem;
    }
    private void Update()
    {
        if (rotate)
            transform.Rotate(Vector3.up, Time.deltaTime * Rotationspeed);
    }

    public void CollectItem()
    {
        // With the default amount of 1, the first pickup succeeds and later calls return early.
        if (amount <= 0)
            return;
        InventoryLogic.instance.AddItem(myItem);
        PublicEnums.SetDialogFlag(Flag,true);
        if (deleteOnPickup)
             Destroy(gameObject);
        amount--;
    }
}
