/*
 * Sets StartDialog as this object's Interactable callback. When it fires, it launches the dialog
 * tree named _characterDialog and fills the dialog UI with this character's image and name. If
 * createMeshOnStart is set, it also copies the SpriteRenderer's sprite geometry into the Backbone
 * mesh.
 */
using UnityEngine;

using System.Linq;
using System;

public class CharacterDialog : MonoBehaviour
{
    public string _characterDialog = "";

    public Sprite _DialogImage;
    public string _DialogName;
    private DialogUIManager _UIManager;

    public MeshFilter Backbone;
    public bool createMeshOnStart;

    void Start()
    {
        GetComponent<Interactable>().callback = StartDialog;
        // Requires a scene object named exactly "Dialog_Canvas" that carries a DialogUIManager.
        _UIManager = GameObject.Find("Dialog_Canvas").GetComponent<DialogUIManager>();
        if (createMeshOnStart)
        {
            CreateMesh();
        }
    }

    void CreateMesh()
    {
        Sprite sprite = GetComponent<SpriteRenderer>().sprite;
        Mesh mesh = new Mesh();
        // Sprite vertices are 2D, so each one becomes a Vector3 with z = 0. The UVs and triangle
        // indices keep the sprite's own order, so they still match these vertices.
        mesh.SetVertices(Array.ConvertAll(sprite.vertices, i => (Vector3)i).ToList());
        mesh.SetUVs(0, sprite.uv.ToList());
        mesh.SetTriangles(Array.ConvertAll(sprite.triangles, i => (int)i), 0);
        Backbone.mesh = mesh;
    }

    void StartDialog()
    {
        // If no tree has this name, LaunchATree does nothing, but the panel below is still shown.
        InteractionTreeManager.LaunchATree(_characterDialog);
        _UIManager.ShowUI();
        _UIManager.SetImage(_DialogImage);
        _UIManager.SetTitle(_DialogName);
    }
}
