using UnityEngine;

/// <summary>
/// The player's count of coins.
/// </summary>
public class TDactor : MonoBehaviour
{
    public static TDactor instance;

    public int coins;

    private void Awake()
    {
        instance = this;
    }
}
