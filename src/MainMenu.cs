/*
 * Runs the title screen camera. Each menu button hides the menu UI and tweens the main camera with
 * DOTween to an anchor, and the tween's OnComplete shows the matching UI and stores the stage in
 * sgs. StartGame first turns the camera toward Inviscube, then flies the camera and Inviscube
 * along two waypoint paths while LateUpdate keeps the camera aimed at the cube. The intro menu
 * opens one second later. SG_LerpCam ends the flight and locks the cursor, and when the move
 * finishes it hands the camera to the player and switches input to play mode.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public Transform MenuCamanchor;
    public Transform PlayerCamanchor;
    public Transform SettingsCamanchor;
    public Transform CreditsCamanchor;

    public GameObject MenuUI;
    public GameObject IngameUI;
    public GameObject SettingsUI;
    public GameObject CredUI;

    enum StartGameStages
    {
        MMENU, SET, CRED, PLAYMODE
    }
    public float SG_Lerpduration, SET_Lerpduration, CRED_Lerpduration;

    public TextMeshProUGUI Startgametext;

    public Transform[] Waypoints;
    public Transform[] Waypoints2;
    public GameObject Intromenu;
    public IngameMenuContainer Intromenu_cont;

    private bool intro;

    public Transform Shipcamanchor,Inviscube;

    public GameObject SGButton, ContButton;

    StartGameStages sgs;
    public static MainMenu instance;

    /// <summary>
    /// Runs after the path tweens move the camera each frame, so this LookAt overrides any rotation
    /// from the path while intro is set.
    /// </summary>
    private void LateUpdate()
    {
        if(intro)
        Camera.main.transform.LookAt(Inviscube.position);
    }

    public void SG_LerpCam()
    {
        MenuUI.SetActive(false);
        Intromenu.SetActive(false);
        // Stops the running flythrough tweens first, so the path can't keep moving the camera
        // against the new DOMove.
        Camera.main.transform.DOKill();
        intro = false;
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Camera.main.transform.DOMove(PlayerCamanchor.position, SG_Lerpduration).OnComplete(SG_FinishLerpCam);
        Camera.main.transform.DORotate(PlayerCamanchor.eulerAngles, SG_Lerpduration);
    }

    void SET_LerpCam()
    {
        Camera.main.transform.DOMove(SettingsCamanchor.position, SET_Lerpduration).OnComplete(SET_FinishLerpCam);
        Camera.main.transform.DORotate(SettingsCamanchor.eulerAngles, SET_Lerpduration);
    }

    void MM_LerpCam()
    {
        // Returning to the menu reuses SET_Lerpduration.
        Camera.main.transform.DOMove(MenuCamanchor.position, SET_Lerpduration).OnComplete(MM_FinishLerpCam);
        Camera.main.transform.DORotate(MenuCamanchor.eulerAngles, SET_Lerpduration);
        SettingsUI.SetActive(false);
    }
    void CRED_LerpCam()
    {
        Camera.main.transform.DOMove(CreditsCamanchor.position, CRED_Lerpduration).OnComplete(CRED_FinishLerpCam);
        Camera.main.transform.DORotate(CreditsCamanchor.eulerAngles, CRED_Lerpduration);
    }

    private void SG_FinishLerpCam()
    {
        IngameUI.SetActive(true);
        InputManager.instance.TogglePlayMode();
        PlayerController.thePlayer.gameObject.SetActive(true);
        // Parenting makes the camera follow the player's movement and turning; PlayerController
        // then sets only its local pitch.
        Camera.main.transform.SetParent(PlayerController.thePlayer.transform);

        sgs = StartGameStages.PLAYMODE;
    }
    void SET_FinishLerpCam()
    {
        SettingsUI.SetActive(true);

        sgs = StartGameStages.SET;
    }

    void CRED_FinishLerpCam()
    {
        CredUI.SetActive(true);

        sgs = StartGameStages.CRED;
    }

    void MM_FinishLerpCam()
    {
        SettingsUI.SetActive(false);
        CredUI.SetActive(false);
        MenuUI.SetActive(true);

        sgs = StartGameStages.MMENU;

    }

    private void Start()
    {
        instance = this;
    }

    public void StartGame()
    {
        MenuUI.SetActive(false);

        prepareFlythrought();

        SGButton.SetActive(false);
        ContButton.SetActive(true);
    }

    void prepareFlythrought()
    {
        Camera.main.transform.DOLookAt(Inviscube.position, 1).OnComplete(StartFlythrought);
    }

    public void StartFlythrought()
    {
        intro = true;
        Vector3[] wp = new Vector3[Waypoints.Length];
        for(int i = 0; i < Waypoints.Length; i++)
        {
            wp[i] = Waypoints[i].position;
        }
        // Both paths last 80 seconds with the same path type and resolution, so the camera and the
        // cube it looks at move in step.
        Camera.main.transform.DOLocalPath(wp, 80, PathType.CatmullRom, PathMode.Full3D, 10);
        Vector3[] wp2 = new Vector3[Waypoints2.Length];
        for (int i = 0; i < Waypoints2.Length; i++)
        {
            wp2[i] = Waypoints2[i].position;
        }
        Inviscube.DOLocalPath(wp2, 80, PathType.CatmullRom, PathMode.Full3D, 10);

        // Invoke finds the method by its string name, so renaming ActivateintroMenu silently
        // breaks this call.
        Invoke("ActivateintroMenu", 1);
    }

    public void ActivateintroMenu()
    {
        Intromenu.SetActive(true);
        Intromenu_cont.Open();
    }

    void Repeatflythrought()
    {

    }

    public void StartSettings()
    {
        MenuUI.SetActive(false);
        SET_LerpCam();

        
    }

    public void ReturnMenu()
    {
        MM_LerpCam();
    }

    public void StartCredits()
    {
        MenuUI.SetActive(false);
        CRED_LerpCam();
    }

    public void Quitgame()
    {
        Application.Quit();
    }

}
