// Example host: builds in code what Unity's scene and prefab files would hold (objects, components,
// Inspector fields and button actions) for the scenes "MainMenu", "Building" and "Credits".
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

/// <summary>
/// Frame.Load destroys the previous scene's objects and then calls Build. Every GameObject made
/// here joins Frame.objects as soon as it is constructed.
/// </summary>
public static class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "MainMenu":
                MainMenuScene();
                break;
            case "Building":
                BuildingScene();
                break;
            case "Credits":
                GameObject link = Obj("Link", new Vector3(0, 1, 0));
                var hyperlink = link.AddComponent<ClickToOpenHyperlink>();
                hyperlink.URL = "https://example.com/paper-figure-credits";
                // Fires when the host points at Link and clicks, because Frame.Run invokes the
                // clicked action of the hovered object's Button on mouse 0.
                Click(link, hyperlink.OpenURLLink);
                GameObject back = Obj("Back", new Vector3(0, -1, 0));
                Click(back, back.AddComponent<BackToMainMenu>().SwitchToMainMenu);
                break;
        }
    }

    /// <summary>
    /// The parent is set after the position, and the parent setter keeps world position, so
    /// position is in world space. For example, Icon 1 at (-1.5, 2, 5) under Icons at (0, 2, 5)
    /// ends with local position (-1.5, 0, 0).
    /// </summary>
    static GameObject Obj(string name, Vector3 position, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = position;
        if (parent != null)
        {
            g.transform.parent = parent.transform;
        }
        return g;
    }

    /// <summary>
    /// centerY raises the box's centre. The player's box, 1.8 high with centerY 1, spans y 0.1 to
    /// 1.9 in the object's local space.
    /// </summary>
    static BoxCollider Box(GameObject g, Vector3 size, bool trigger, float centerY = 0)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        box.center = new Vector3(0, centerY, 0);
        return box;
    }

    /// <summary>
    /// Frame.Run looks up exactly this Button type on the hovered object, so the action runs on a
    /// click while the pointer is on it.
    /// </summary>
    static void Click(GameObject g, Action action) => g.AddComponent<UnityEngine.UIElements.Button>().clicked = action;

    /// <summary>
    /// The mesh holds only the given vertices, with no triangles.
    /// </summary>
    static GameObject Renderable(GameObject g, params Vector3[] vertices)
    {
        g.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
        g.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        return g;
    }

    static Material Transparent() => new Material(Shader.Find("Unlit/Transparent"));

    static void MainMenuScene()
    {
        var menu = Obj("Main Menu", Vector3.zero).AddComponent<MainMenu>();
        menu.fadeToBlackGO = Obj("Fade To Black", Vector3.zero);
        menu.fadeToBlackGO.AddComponent<Image>();
        string[] names = { "Start", "Quit", "Credits" };
        // These are method groups bound to this menu instance. names[i] and actions[i] pair Start,
        // Quit and Credits by index, and the buttons stack at y 1, 0 and -1.
        Action[] actions = { menu.startButton, menu.quitButton, menu.creditsButton };
        for (int i = 0; i < 3; i++)
        {
            GameObject button = Obj(names[i], new Vector3(0, 1 - i, 0));
            button.AddComponent<MenuButton>();
            Box(button, new Vector3(2, 0.8f, 0.2f), false);
            Click(button, actions[i]);
        }
        Obj("Cog", new Vector3(3, 2, 1)).AddComponent<CogSpin>();
        GameObject backdrop = Obj("Backdrop", new Vector3(-5, -3, 2));
        // The filter and renderer start without a mesh or material, unlike the ones Renderable
        // makes.
        backdrop.AddComponent<MeshFilter>();
        backdrop.AddComponent<MeshRenderer>();
        backdrop.AddComponent<MeshGenerator>();
    }

    //a room centred on the origin; the player starts on the wall line z = 4 and walks right toward x = 4
    static void BuildingScene()
    {
        // The floor spans y -1.05 to 0.05. Its top overlaps the GroundCheck trigger, which spans y
        // -0.1 to 0.1 at the player's feet, while the player's solid box starts at 0.1 and stays
        // clear of it.
        Box(Obj("Floor", new Vector3(0, -0.5f, 0), tag: "Obstacle"), new Vector3(12, 1.1f, 12), false);
        GameObject canvas = Obj("Pause Menu Canvas", new Vector3(0, 3, -5));
        var pauseMenu = canvas.AddComponent<PauseMenu>();
        // Restart and Main Menu are children of the canvas, with their clicks bound to that
        // PauseMenu.
        Click(Obj("Restart", new Vector3(0, 3.5f, -5), canvas), pauseMenu.RestartScene);
        Click(Obj("Main Menu", new Vector3(0, 2.5f, -5), canvas), pauseMenu.MainMenu);
        GameObject flattenCamera = Obj("Flatten Camera", new Vector3(0, 1.5f, -3), tag: "FlattenCamera");
        flattenCamera.AddComponent<Camera>();
        flattenCamera.AddComponent<PerspectiveFlattenCamera>();

        //the shattered projection prefab, kept under an inactive holder as an asset is kept out of play
        GameObject prefabs = Obj("Prefabs", Vector3.zero);
        GameObject shattered = Obj("Shattered Projection", Vector3.zero, prefabs);
        var shatter = shattered.AddComponent<PerspectiveShatter>();
        shatter.flattenedMaterial = Transparent();
        // A unit square in the xy plane, with z 0 through the constructor's default.
        Vector3[] corners = { new Vector3(-0.5f, -0.5f), new Vector3(0.5f, -0.5f), new Vector3(0.5f, 0.5f), new Vector3(-0.5f, 0.5f) };
        shatter.quad = Renderable(Obj("Quad", Vector3.zero, shattered), corners);
        shatter.shatteredPieces = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // Piece i is the triangle from the centre to corners i and i + 1, wrapping so piece 3
            // uses corners 3 and 0. Together the four pieces tile the quad.
            GameObject piece = Renderable(Obj("Piece " + i, Vector3.zero, shattered), Vector3.zero, corners[i], corners[(i + 1) % 4]);
            piece.AddComponent<Rigidbody>().useGravity = false;
            piece.SetActive(false);
            shatter.shatteredPieces.Add(piece);
        }
        // The holder is turned off only after the subtree is built, so the components added above
        // already got OnEnable. From now on, frames and GameObject.Find skip this subtree, but an
        // Instantiate copy takes Shattered Projection's own active flag, which is still true.
        prefabs.SetActive(false);
        // The Cube sits 1.5 right of the player's start and the two-high Shelf 1.5 left, both on
        // the wall line z = 4. Each gets the shattered prefab.
        Grid("Cube", GridObject.GridObjectType.Cube, new Vector3(1, 0, 4), 1, shattered);
        Grid("Shelf", GridObject.GridObjectType.Shelf, new Vector3(-2, 0, 4), 2, shattered);

        GameObject player = Obj("Player", new Vector3(-0.5f, 0, 4), tag: "Player");
        // The world start position is passed to the children below, so each sits at the player's
        // origin with local position zero.
        Vector3 at = player.transform.position;
        player.AddComponent<Rigidbody>();
        Box(player, new Vector3(0.5f, 1.8f, 0.5f), false, 1);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        var controller = player.AddComponent<PlayerController>();
        controller.speed = 2;
        controller.jumpHeight = 1;
        player.AddComponent<PauseGame>();
        player.AddComponent<PlayerCollisions>();
        var interaction = player.AddComponent<PerspectiveFlattenInteraction>();
        interaction.mapBounds = new Rect(-4, -4, 4, 4);
        // GroundCheck is a thin trigger around the feet. SideCheck is centred 1 up and is wider in
        // x than the player's 0.5 box.
        Box(Obj("GroundCheck", at, player), new Vector3(0.4f, 0.2f, 0.4f), true).gameObject.AddComponent<GroundCheck>();
        Box(Obj("SideCheck", at, player), new Vector3(0.7f, 1, 0.3f), true, 1).gameObject.AddComponent<SideCheck>();
        GameObject shadow = Obj("Shadow", at, player);
        shadow.AddComponent<Projector>().material = new Material(Shader.Find("Projector/Shadow"));
        shadow.AddComponent<CharacterProjectorController>();
        GameObject breakHighlight = Obj("Break Highlight", at, player);
        var perspectiveBreak = breakHighlight.AddComponent<PerspectiveBreakHighlight>();
        perspectiveBreak.highlightOverlayMaterial = Transparent();
        perspectiveBreak.tex_openScissors = new Texture2D(64, 64, TextureFormat.RGBA32, false) { name = "Scissors Open" };
        perspectiveBreak.tex_closedScissors = new Texture2D(64, 64, TextureFormat.RGBA32, false) { name = "Scissors Closed" };
        interaction.perspectiveBreakHighlight = perspectiveBreak;
        interaction.highlightCutCube = Obj("Cut Cube", at, breakHighlight);
        interaction.highlightCutShelf = Obj("Cut Shelf", at, breakHighlight);
        GameObject buildHighlight = Obj("Build Highlight", at, player);
        interaction.perspectiveBuildHighlight = buildHighlight.AddComponent<PerspectiveBuildHighlight>();
        interaction.perspectiveBuildHighlight.highlightMaterial = Transparent();
        interaction.highlightBuildCube = Obj("Build Cube", at, buildHighlight);
        interaction.highlightBuildShelf = Obj("Build Shelf", at, buildHighlight);
        interaction.buildAudioClip = new AudioClip { name = "build" };
        interaction.breakAudioClip = new AudioClip { name = "break" };

        // Both triggers span y 0 to 2. Corner sits at x 4.5, just past where the walk ends, and
        // Hazard at the left end, x = -4.
        Box(Obj("Corner", new Vector3(4.5f, 0, 4), tag: "CornerTrigger"), new Vector3(0.5f, 2, 0.5f), true, 1);
        Box(Obj("Hazard", new Vector3(-4, 0, 4), tag: "Hazard"), new Vector3(0.5f, 2, 0.5f), true, 1);

        //child 0 the door, 1-4 the icons; the icon triggers wait on the second wall, before the door
        GameObject icons = Obj("Icons", new Vector3(0, 2, 5));
        var placeIcon = icons.AddComponent<PlaceIcon>();
        // The door is made first so it is child 0, since children keep the order they were added
        // in.
        placeIcon.door = Obj("Door", new Vector3(4, 0, -2), icons);
        placeIcon.door.AddComponent<DoorOpen>();
        Box(placeIcon.door, new Vector3(1, 2, 0.5f), false, 1);
        // Open Door starts hidden and Closed Door shown, both at the door's own position.
        Obj("Open Door", new Vector3(4, 0, -2), placeIcon.door).SetActive(false);
        Obj("Closed Door", new Vector3(4, 0, -2), placeIcon.door);
        for (int i = 1; i <= 4; i++)
        {
            // The icons sit at x -1.5, -0.5, 0.5 and 1.5, all hidden.
            Obj("Icon " + i, new Vector3(i - 2.5f, 2, 5), icons).SetActive(false);
        }
        GameObject Trigger(int i)
        {
            // Trigger i stands on x = 4 at z 3.5 - i, which gives 2.5, 1.5, 0.5 and -0.5, each
            // short of the door at z = -2. Each trigger gets its own trigger class but the same
            // PlaceIcon.
            GameObject trigger = Obj("Icon Trigger " + i, new Vector3(4, 0, 3.5f - i));
            Box(trigger, new Vector3(1, 2, 0.5f), true, 1);
            return trigger;
        }
        Trigger(1).AddComponent<ProgressionTrigger>().script = placeIcon;
        Trigger(2).AddComponent<ProgressionTrigger2>().script = placeIcon;
        Trigger(3).AddComponent<ProgressionTrigger3>().script = placeIcon;
        Trigger(4).AddComponent<ProgressionTrigger4>().script = placeIcon;

        Obj("Watcher", new Vector3(0, 1, 0)).AddComponent<WatchPlayer>().player = player.transform;
        GameObject spotlight = Obj("Spotlight", new Vector3(0, 5, 0));
        spotlight.AddComponent<Light>();
        var follow = spotlight.AddComponent<SpotlightFollowPlayer>();
        follow.followSpeed = 2;
        follow.distanceAngleScale = 6;
        follow.angleIntensityScale = 30;
        Obj("Cardboard", new Vector3(-3, 0, -3)).AddComponent<CardboardDirection>();
        Obj("Wood", new Vector3(3, 0, -3)).AddComponent<WoodDirection>();
    }

    //a grid object of that type whose child is the flattenable box
    static void Grid(string name, GridObject.GridObjectType type, Vector3 cell, float height, GameObject prefab)
    {
        GameObject grid = Obj(name, cell);
        grid.AddComponent<GridObject>().gridObjectType = type;
        var box = new Vector3[8];
        for (int i = 0; i < 8; i++)
        {
            // Bits 0, 1 and 2 of i choose -0.5 or 0.5 for x, y and z, so i = 6, binary 110, gives
            // (-0.5, 0.5, 0.5).
            box[i] = new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f);
        }
        // The body is lifted by half its height and scaled in y so its bottom rests on the cell.
        // The Shelf, height 2, has its centre at y 1 and spans 0 to 2.
        GameObject body = Renderable(Obj(name + " Mesh", cell + new Vector3(0, height / 2, 0), grid), box);
        body.transform.localScale = new Vector3(1, height, 1);
        Box(body, Vector3.one, true);
        body.AddComponent<PerspectiveFlattenObject>().shatteredProjectionPrefab = prefab;
    }
}
