using UnityEngine;

/// <summary>
/// Switches input between play and the UI. The game opens on its menu, in UI mode.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager instance;

    public InputMode Mode;

    private void Awake()
    {
        instance = this;
        ToggleUIMode();
    }

    public void ToggleUIMode()
    {
        Mode = InputMode.UI;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void TogglePlayMode()
    {
        Mode = InputMode.player;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }
}
