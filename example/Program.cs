using System;
using System.Collections.Generic;
using System.Linq;
using cakeslice;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's one scene, built in code as the scene file would hold it, then played from the
/// commands on standard input. Art is a blank placeholder.
/// </summary>
public static class Scene
{
    public static void Main()
    {
        Build();
        Host.Run(Console.In);
    }

    static GameObject Make(string name, GameObject parent = null, Vector3 position = default, bool ui = false)
    {
        var go = new GameObject(name);
        if (ui)
        {
            go.AddComponent<RectTransform>();
        }
        go.transform.position = position;
        go.transform.SetParent(parent?.transform);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        TextMeshProUGUI label = Make(name, parent, default, true).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static GameObject Button(string name, GameObject parent, Action onClick = null)
    {
        GameObject button = Make(name, parent, default, true);
        button.AddComponent<Image>();
        Button click = button.AddComponent<Button>();
        if (onClick != null)
        {
            click.onClick.AddListener(onClick);
        }
        return button;
    }

    static Transform[] Points(string name, GameObject parent, params Vector3[] positions) =>
        positions.Select((p, i) => Make(name + i, parent, p).transform).ToArray();

    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static GameObject Interactive(string name, Vector3 position, string description)
    {
        GameObject go = Make(name, null, position);
        go.layer = Interactable.InteractionLayer;
        go.AddComponent<Interactable>().description = description;
        return go;
    }

    static Navigame_node Node(string name, GameObject parent, bool correct, bool routenode = false)
    {
        GameObject go = Make(name, parent, default, true);
        go.AddComponent<Image>().color = Color.clear;
        Navigame_node node = go.AddComponent<Navigame_node>();
        node.correct = correct;
        node.routenode = routenode;
        return node;
    }

    public static void Build()
    {
        GameObject camera = Make("MainCamera", null, new Vector3(0, 5, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Make("InputManager").AddComponent<InputManager>();
        Make("InteractionTreeManager").AddComponent<InteractionTreeManager>();
        GameObject prefabs = Hidden(Make("Prefabs"));

        GameObject player = Make("Player", null, new Vector3(0, 1, 0));
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.DeactivateonStart = true;
        controller.Camanchor = Make("PlayerCamanchor", player, new Vector3(0, 2, 0)).transform;
        player.AddComponent<TDactor>();

        GameObject canvas = Make("Dialog_Canvas", null, default, true);
        DialogUIManager dialog = canvas.AddComponent<DialogUIManager>();
        GameObject panel = Make("DialogPanel", canvas, default, true);
        panel.AddComponent<CanvasGroup>();
        dialog.dialogPanel = (RectTransform)panel.transform;
        dialog.positionWithoutAnswers = (RectTransform)Make("DialogShown", canvas, default, true).transform;
        dialog.positionBeforeShow = (RectTransform)Make("DialogHidden", canvas, default, true).transform;
        dialog.positionBeforeShow.anchoredPosition = new Vector2(0, -300);
        dialog.answerPanel = (RectTransform)Make("AnswerPanel", panel, default, true).transform;
        dialog._image = Make("DialogImage", panel, default, true).AddComponent<Image>();
        dialog._title = Text("DialogTitle", panel);
        dialog._text = Text("DialogText", panel);
        dialog._buttonNext = Button("Next", panel, dialog.NextButtonClick).GetComponent<Button>();
        dialog.pointerUI = Make("Pointer", canvas, default, true);
        dialog._answerButtonPrefab = Button("AnswerButton", prefabs);
        dialog._answerButtonPrefab.AddComponent<QuestionButton>();
        Text("Text", dialog._answerButtonPrefab);

        GameObject menuObject = Make("MainMenu");
        MainMenu menu = menuObject.AddComponent<MainMenu>();
        menu.MenuCamanchor = Make("MenuCamanchor", menuObject, new Vector3(0, 5, -10)).transform;
        menu.SettingsCamanchor = Make("SettingsCamanchor", menuObject, new Vector3(10, 5, -10)).transform;
        menu.CreditsCamanchor = Make("CreditsCamanchor", menuObject, new Vector3(-10, 5, -10)).transform;
        menu.Shipcamanchor = Make("Shipcamanchor", menuObject, new Vector3(0, 10, 0)).transform;
        menu.PlayerCamanchor = controller.Camanchor;
        menu.SG_Lerpduration = menu.SET_Lerpduration = menu.CRED_Lerpduration = 1;
        menu.MenuUI = Make("MenuUI", menuObject, default, true);
        menu.SGButton = Button("StartGame", menu.MenuUI, menu.StartGame);
        menu.ContButton = Hidden(Button("Continue", menu.MenuUI, menu.SG_LerpCam));
        Button("Settings", menu.MenuUI, menu.StartSettings);
        Button("Credits", menu.MenuUI, menu.StartCredits);
        Button("Quit", menu.MenuUI, menu.Quitgame);
        menu.Startgametext = Text("StartGameText", menu.MenuUI, "Start Game");
        menu.SettingsUI = Hidden(Make("SettingsUI", menuObject, default, true));
        Button("SettingsBack", menu.SettingsUI, menu.ReturnMenu);
        menu.CredUI = Hidden(Make("CredUI", menuObject, default, true));
        Button("CreditsBack", menu.CredUI, menu.ReturnMenu);
        menu.IngameUI = Hidden(Make("IngameUI", menuObject, default, true));
        menu.Waypoints = Points("Waypoint", menuObject, new Vector3(5, 5, 0), new Vector3(0, 5, 10), new Vector3(-5, 5, 0));
        menu.Waypoints2 = Points("LookWaypoint", menuObject, new Vector3(0, 0, 10), new Vector3(-5, 0, 5), new Vector3(0, 0, 0));
        menu.Inviscube = Make("Inviscube", menuObject, new Vector3(0, 0, 5)).transform;
        menu.Intromenu = Hidden(Make("Intromenu", menuObject, default, true));
        menu.Intromenu_cont = menu.Intromenu.AddComponent<IngameMenuContainer>();
        Button("Play", menu.Intromenu, menu.SG_LerpCam);

        GameObject ingame = Make("IngameMenu", null, default, true);
        IngameMenu details = ingame.AddComponent<IngameMenu>();
        details.Item_Name = Text("ItemName", ingame);
        details.Item_Description = Text("ItemDescription", ingame);
        InventoryLogic inventory = Make("Inventory", null, default, true).AddComponent<InventoryLogic>();
        inventory.tiles = new InventoryTile[3];
        for (int i = 0; i < inventory.tiles.Length; i++)
        {
            InventoryTile tile = Make("Tile" + i, inventory.gameObject, default, true).AddComponent<InventoryTile>();
            tile.free = true;
            tile.normal = new Sprite { name = "normal" };
            tile.normal_highlighted = new Sprite { name = "normal_highlighted" };
            tile.selected = new Sprite { name = "selected" };
            tile.selected_highlighted = new Sprite { name = "selected_highlighted" };
            tile.backgroundSlot = Hidden(Make("Background", tile.gameObject, default, true)).AddComponent<Image>();
            tile.ItemSlot = Hidden(Make("ItemImage", tile.gameObject, default, true)).AddComponent<Image>();
            tile.myItem = tile.ItemSlot.gameObject.AddComponent<InventoryItem>();
            inventory.tiles[i] = tile;
        }

        GameObject character = Interactive("Character", new Vector3(3, 1, 3), "Talk");
        character.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "Character" };
        CharacterDialog talk = character.AddComponent<CharacterDialog>();
        talk._characterDialog = "Character";
        talk._DialogName = "Character";
        talk._DialogImage = new Sprite { name = "Portrait" };
        talk.Backbone = character.AddComponent<MeshFilter>();
        talk.createMeshOnStart = true;

        GameObject chestObject = Interactive("Chest", new Vector3(-3, 0, 3), "Open Chest");
        chestObject.AddComponent<Outline>();
        chestObject.AddComponent<OutlineDeactivateOnStart>();
        Chest chest = chestObject.AddComponent<Chest>();
        chest.Lid = Make("Lid", chestObject, new Vector3(-3, 1, 3)).transform;
        chest.Lock = Make("Lock", chestObject, new Vector3(-3, 0.5f, 2.5f)).transform;
        chest.duration_Lock = 0.5f;
        chest.duration_Lid = 1;

        GameObject itemObject = Interactive("Item", new Vector3(0, 1, 3), "Pick up");
        InventoryItem key = itemObject.AddComponent<InventoryItem>();
        key.ItemName = "Key";
        key.Description = "A plain key.";
        key.InvImage = new Sprite { name = "Key" };
        Item item = itemObject.AddComponent<Item>();
        item.myItem = key;
        item.Flag = PublicEnums.DialogFlag.Lemon_in_Inventory;
        item.deleteOnPickup = true;
        item.rotate = true;
        item.Rotationspeed = 90;

        GameObject sound = Make("CoinSound", prefabs);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<ballsound>();
        Coin coin = Make("Coin", null, new Vector3(2, 1, 0)).AddComponent<Coin>();
        coin.gameObject.AddComponent<Collider>();
        coin.Rotationspeed = 90;
        coin.sound = sound;

        GameObject foe = Make("Foe", null, new Vector3(0, 1, 8));
        foe.AddComponent<Rigidbody>();
        foe.AddComponent<Collider>();
        foe.AddComponent<Foe>().health = 15;
        GameObject effect = Make("HitEffect", prefabs);
        effect.AddComponent<Deathafter>().DeathafterSeconds = 1;
        GameObject ballObject = Make("Ball", null, new Vector3(0, 1, 7));
        ballObject.AddComponent<Rigidbody>();
        ballObject.AddComponent<Collider>();
        Ball ball = ballObject.AddComponent<Ball>();
        ball.freeze = true;
        ball.hiteffect = effect.transform;

        GameObject mapObject = Interactive("Map", new Vector3(-3, 1, -3), "Read Map");
        Navigationminigame map = mapObject.AddComponent<Navigationminigame>();
        map.debugdisplay = Text("MapText", mapObject);
        map.Camanchor = Make("MapCamanchor", mapObject, new Vector3(-3, 3, -3)).transform;
        map.Hint = Hidden(Make("Hint", mapObject, default, true));
        map.Stage1 = Make("Stage1", mapObject, default, true);
        Node("Elsewhere", map.Stage1, false);
        Node("Position", map.Stage1, true);
        map.CurrentOptions = new List<Navigame_node>();
        map.Stage2 = Make("Stage2", mapObject, default, true);
        map.rootnode = Node("Route", map.Stage2, false, true);
        GameObject west = Hidden(Node("West", map.rootnode.gameObject, false, true).gameObject);
        Hidden(Node("WestSouth", west, true, true).gameObject);
        Hidden(Node("WestNorth", west, false, true).gameObject);
        Hidden(Node("East", map.rootnode.gameObject, false, true).gameObject);
        Hidden(map.Stage2);

        GameObject knobObject = Make("Knob", null, default, true);
        knobObject.AddComponent<Image>();
        Pseudobutton knob = knobObject.AddComponent<Pseudobutton>();
        knob.my3DButton = Make("Knob3D", null, new Vector3(4, 1, -3)).transform;
        knob.turnspeed = 90;
        knob.min = 0;
        knob.max = 1;

        Make("BeatBox", null, new Vector3(-5, 1, 0)).AddComponent<BeatBox>();
        Mouse mouse = Make("Mouse", null, new Vector3(5, 0, 5)).AddComponent<Mouse>();
        mouse.speed = 1;
        mouse.Wapoints = Points("MouseWaypoint", Make("MouseWaypoints"), new Vector3(5, 0, 7), new Vector3(7, 0, 5), new Vector3(3, 0, 5));
        Make("PartyLight", null, new Vector3(5, 4, 5)).AddComponent<PartyLight>().Mouse = mouse.transform;
        Make("Billboard", null, new Vector3(0, 2, 5)).AddComponent<own_Billboard>();
        Make("Dragged", null, new Vector3(0, 1, -5)).AddComponent<mousetest>();
    }
}
