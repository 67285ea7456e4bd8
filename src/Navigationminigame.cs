/*
 * Runs a two-stage navigation puzzle started through an Interactable, which moves the camera to
 * Camanchor and switches input to UI mode. In stage 1, a correct node calls NextStage, which swaps
 * to Stage2 and starts building a route from rootnode. In stage 2, a correct node ends the
 * minigame, restores the player camera and sets the Lee_Questdone flag. Nodes form a tree through
 * their transform children. Selecting one hides the other options, shows its children and pushes
 * it on RouteStack; a right click steps back to the parent.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Navigationminigame : MonoBehaviour
{
    public TextMeshProUGUI debugdisplay;
    private bool active;
    public Transform Camanchor;

    /// <summary>
    /// SelectNode ignores any node not in this list, so clicks on stale nodes do nothing.
    /// </summary>
    public List<Navigame_node> CurrentOptions;
    public Navigame_node rootnode;

    Stack<Navigame_node> RouteStack = new Stack<Navigame_node>(10);
    public GameObject Stage1, Stage2;

    public GameObject Hint;

    int stagecount = 1;

    public static Navigationminigame instance;

    private void Start()
    {
        GetComponent<Interactable>().callback = StartMinigame;
        instance = this;
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Mouse1) && active)
        {
            DeSelectNode();
        }
    }

    public void StartMinigame()
    {
        Camera.main.transform.DOMove(Camanchor.position, 1);
        Camera.main.transform.DORotateQuaternion(Camanchor.rotation, 1);
        InputManager.instance.ToggleUIMode();
        active = true;
        Hint.SetActive(true);
        debugdisplay.text = "Find the current possition at 46°N 18°W";
    }

    public void EndMinigame()
    {
        Camera.main.transform.DOMove(PlayerController.thePlayer.Camanchor.position, 1);
        Camera.main.transform.DORotateQuaternion(PlayerController.thePlayer.Camanchor.rotation, 1);
        InputManager.instance.TogglePlayMode();
        active = false;
        Hint.SetActive(false);
    }

    public void NextStage()
    {
        if(stagecount == 1)
        {
            Stage1.SetActive(false);
            Stage2.SetActive(true);

            // The root must be added first because SelectNode rejects nodes outside
            // CurrentOptions.
            CurrentOptions.Add(rootnode);
            SelectNode(rootnode);
            debugdisplay.text = "Find a route to get to N45° 46°W ";
        }
        if(stagecount == 2)
        {
            EndMinigame();
            this.gameObject.layer = 0;
            PublicEnums.SetDialogFlag(PublicEnums.DialogFlag.Lee_Questdone, true);
            debugdisplay.text = "";
            Debug.Log("Set Lee_Questdone to:" + PublicEnums.GetDialogFlag(PublicEnums.DialogFlag.Lee_Questdone));
        }
        // Counted after both checks, so a stage 1 call moves to stage 2 without also running the
        // stage 2 branch.
        stagecount++;
    }

    public void SelectNode(Navigame_node node)
    {
        if (!CurrentOptions.Contains(node))
            return;
        // A node already on the route, such as the parent that DeSelectNode reselects, isn't
        // pushed twice.
        if(!RouteStack.Contains(node))
            RouteStack.Push(node);
        Debug.Log("Selected: "+node.gameObject.name+ RouteStack.Count);

        foreach (Navigame_node option in CurrentOptions)
        {
            if (option != node)
                option.gameObject.SetActive(false);

        }

        CurrentOptions.Clear();

        // The chosen node's children become the next options, so a node without children leaves
        // nothing more to pick.
        for (int i = 0; i < node.transform.childCount; i++)
        {
            CurrentOptions.Add(node.transform.GetChild(i).GetComponent<Navigame_node>());
        }

        foreach (Navigame_node option in CurrentOptions)
        {
            option.gameObject.SetActive(true);
        }

        node.ManualSelectHighlight();
    }

    public void DeSelectNode()
    {
        // Before stage 2 nothing is selected, so there is nothing to step back from.
        if (RouteStack.Count == 0)
            return;
        Debug.Log("Trying to deselect:" + RouteStack.Peek());
        // The root has no parent to return to, so its options are hidden and cleared and the root
        // is selected again, which shows its children once more.
        if(RouteStack.Peek()== rootnode)
        {
            foreach (Navigame_node option in CurrentOptions)
            {
                option.ManualDeHighlight();
                option.gameObject.SetActive(false);

            }

            CurrentOptions.Clear();

            CurrentOptions.Add(rootnode);
            SelectNode(rootnode);
            return;
        }

        // Example: with the route root, A, B, popping B leaves A on top, and A's children are
        // shown again without A being pushed twice.
        Navigame_node lastNode = RouteStack.Pop();

        Debug.Log(lastNode.gameObject.name + "!=" + rootnode.gameObject.name + ":good");


        Debug.Log("Parent Node" + RouteStack.Peek());
        lastNode.DeSelect();
        lastNode.ManualDeHighlight();
        foreach (Navigame_node option in CurrentOptions)
        {
            option.ManualDeHighlight();
            option.gameObject.SetActive(false);

        }
        CurrentOptions.Clear();
        
        CurrentOptions.Add(RouteStack.Peek());
        SelectNode(RouteStack.Peek());
    }


}
