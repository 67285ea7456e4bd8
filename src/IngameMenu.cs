using TMPro;
using UnityEngine;

/// <summary>
/// The detail panel that shows the selected item.
/// </summary>
public class IngameMenu : MonoBehaviour
{
    public static IngameMenu instance;

    public TextMeshProUGUI Item_Name;
    public TextMeshProUGUI Item_Description;

    private void Awake()
    {
        instance = this;
    }
}
