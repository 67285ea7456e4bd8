/*
 * Opens and closes the chest as a two-step tweened animation driven by its Interactable callback.
 * Opening turns the lock and then the lid; closing turns the lid back and then the lock. myState
 * moves CLOSED → OPENING → OPEN → CLOSING → CLOSED. The interaction description is only updated
 * once each animation has finished.
 */
using UnityEngine;

using TMPro;
using DG.Tweening;

public class Chest : MonoBehaviour
{
    public Transform Lid;
    public Transform closedAnchor;
    public Transform openAnchor;

    public Transform Lock;
    public Transform closedLockAnchor;
    public Transform openLockAnchor;

    public float duration_Lock;
    public float duration_Lid;
    // Start is called before the first frame update
    void Start()
    {

        GetComponent<Interactable>().callback = Open_Close;
      
    }
    /// <summary>
    /// OPENING and CLOSING make clicks that arrive while the lock or the lid is turning do nothing.
    /// </summary>
    private enum State
    {
        CLOSED, OPENING, OPEN, CLOSING
    }
    /// <summary>
    /// The chest starts closed, so the transforms must already be in their closed pose in the
    /// scene.
    /// </summary>
    private State myState = State.CLOSED;

    void Open_Close()
    {
        // OPENING and CLOSING fall through both branches, so a click during a tween is ignored.
        if (myState == State.CLOSED)
        {
            OpenLock();
        }
        else if (myState == State.OPEN)
        {
            // Closing starts with the lid, which reverses the opening order so the lid shuts
            // before the lock turns back.
            CloseLid();
        }
    }
    void OpenLock()
    {
        // The state stays OPENING through both the lock tween and the lid tween, because OpenLid
        // does not change it.
        myState = State.OPENING;
        
        // LocalAxisAdd makes the turn relative to the current rotation. Each -25° on open must be
        // undone by CloseLock's +25°, or the lock drifts by the difference on every cycle.
        Lock.DORotate(new Vector3(-25, 0, 0), duration_Lock,RotateMode.LocalAxisAdd).OnComplete(OpenLid);
    }
    void OpenLid()
    {
        // The -100° here pairs with the +100° in CloseLid. Both angles must change together.
        Lid.DORotate(new Vector3(-100, 0, 0), duration_Lid, RotateMode.LocalAxisAdd).OnComplete(EndOpen);
    }
    void EndOpen()
    {

        myState = State.OPEN;
        GetComponent<Interactable>().description = "Close Chest";
    }
    void CloseLock()
    {
        myState = State.CLOSING;
        Lock.DORotate(new Vector3(25, 0, 0), duration_Lock, RotateMode.LocalAxisAdd).OnComplete(EndClose);
    }
    void CloseLid()
    {
        // OnComplete chains CloseLock, so EndClose runs only after both tweens have finished.
        myState = State.CLOSING;
        Lid.DORotate(new Vector3(100, 0, 0), duration_Lid, RotateMode.LocalAxisAdd).OnComplete(CloseLock);
    }
    void EndClose()
    {
        myState = State.CLOSED;
        GetComponent<Interactable>().description = "Open Chest";
    }
}
