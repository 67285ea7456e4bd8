using UnityEngine;

public class IngameMenuContainer : MonoBehaviour
{
    public void Open()
    {
        gameObject.SetActive(true);
    }
}
