using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An answer button: a click runs node _nextNodeID of the current tree.
/// </summary>
public class QuestionButton : MonoBehaviour
{
    public int _nextNodeID = -1;

    void Start()
    {
        GetComponent<Button>().onClick.AddListener(OnClick);
    }

    void OnClick()
    {
        InteractionTreeManager._nextNodeID = _nextNodeID;
        InteractionTreeManager.ExecuteNextNode();
    }
}
