/*
 * Drives the dialog panel. ShowUI switches input to UI mode, hides the pointer, and slides and
 * fades the panel in over one second. HideUI reverses this, and only when the fade ends does it
 * deactivate the panel and return input to play mode. LoadNodeToUI puts a tree node's text on the
 * panel and builds one answer button per answer for question nodes. currentState tracks whether a
 * show animation is running.
 */
using UnityEngine;

using TMPro;

using DG.Tweening;
using UnityEngine.UI;

public class DialogUIManager : MonoBehaviour
{
    public RectTransform positionWithoutAnswers;
    public RectTransform positionBeforeShow;
    public RectTransform dialogPanel;
    public RectTransform answerPanel;

    public Image _image;
    public TextMeshProUGUI _title;
    public TextMeshProUGUI _text;

    public Button _buttonNext;

    public GameObject pointerUI;

    public GameObject _answerButtonPrefab;

    private enum EStates
    {
        InAnimation,
        WaitingForAnswers,
        ShowingText,

        Idle
    }

    EStates currentState = EStates.Idle;

    // Start is called before the first frame update
    void Start()
    {
        // The panel starts off-screen, transparent and inactive, which is the same pose HideUI
        // leaves it in.
        dialogPanel.anchoredPosition = positionBeforeShow.anchoredPosition;
        dialogPanel.GetComponent<CanvasGroup>().alpha = 0;

        dialogPanel.gameObject.SetActive(false);
    }

    private bool debugUI = false;
    // Update is called once per frame
    void Update()
    {
        // debugUI is false and never set here, so the "p" and "m" keys only work if the field is
        // changed.
        if (debugUI && currentState != EStates.InAnimation)
        {
            if (Input.GetKeyDown("p"))
            {
                ShowUI();
            }
            else if (Input.GetKeyDown("m"))
            {
                HideUI();
            }
        }
    }

    public void ShowUI()
    {
        InputManager.instance.ToggleUIMode();
        pointerUI.SetActive(false);
        
        dialogPanel.gameObject.SetActive(true);

        // Resetting the position and alpha first makes every show start from the hidden pose.
        dialogPanel.anchoredPosition = positionBeforeShow.anchoredPosition;
        dialogPanel.GetComponent<CanvasGroup>().alpha = 0.0f;
        dialogPanel.DOAnchorPos(positionWithoutAnswers.anchoredPosition, 1.0f);
        // Only the fade signals completion. This works because both tweens last 1.0 seconds, so
        // the durations must stay equal.
        dialogPanel.GetComponent<CanvasGroup>().DOFade(1.0f, 1.0f).OnComplete(ShowUIOnComplete);

        currentState = EStates.InAnimation;
    }

    void ShowUIOnComplete()
    {
        currentState = EStates.ShowingText;
    }

    public void HideUI()
    {
        dialogPanel.DOAnchorPos(positionBeforeShow.anchoredPosition, 1.0f);
        dialogPanel.GetComponent<CanvasGroup>().DOFade(0.0f, 1.0f).OnComplete(HideUIOnComplete);
    }

    void HideUIOnComplete()
    {
        // Deactivation waits for the fade so the panel is fully transparent before it disappears.
        dialogPanel.gameObject.SetActive(false);
        pointerUI.SetActive(true);
        currentState = EStates.Idle;
        InputManager.instance.TogglePlayMode();
    }

    public void LoadNodeToUI(InteractionTreeNode node)
    {
        //on vide toutes les reponses potentiellement existantes
        foreach (Transform transform in answerPanel.transform) { Destroy(transform.gameObject); }

        //on choisit le texte a afficher
        _text.text = node._text;

        //On sait le type de noeud
        if (node.GetType() == typeof(InteractionTreeNodeQuestion))
        {
            // The exact type check means only InteractionTreeNodeQuestion itself gets answer
            // buttons. Any other node type shows the Next button instead.
            foreach (InteractionTreeNodeQuestion.Answer answer in ((InteractionTreeNodeQuestion)node)._answers)
            {
                //on instantie le bouton responses
                GameObject go = Instantiate(_answerButtonPrefab);
                // SetParent keeps world position by default, so the layout on answerPanel is what
                // places each button.
                go.transform.SetParent(answerPanel);

                //on charge le bouton avec son nextNode approprie
                go.GetComponent<QuestionButton>()._nextNodeID = answer._answerNextNodeID;

                //on charge le bouton avec son text approprie
                Transform text = go.transform.Find("Text");
                // The button prefab must have a direct child named "Text" with a TextMeshProUGUI,
                // or this line throws.
                text.GetComponent<TextMeshProUGUI>().text = answer._answerText;
            }

            // Hiding Next forces the player to choose an answer. Each answer button carries its
            // own target node ID.
            _buttonNext.gameObject.SetActive(false);
        }
        else
        {
            _buttonNext.gameObject.SetActive(true);
        }
    }

    public void NextButtonClick()
    {
        // This advances to the node whose ID the tree manager stored in _nextNodeID.
        InteractionTreeManager.ExecuteNextNode();
    }

    public void SetImage(Sprite image)
    {
        _image.sprite = image;
    }

    public void SetTitle(string text)
    {
        _title.text = text;
    }

}
