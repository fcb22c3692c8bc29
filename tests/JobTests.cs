/*
 * Plays whole scenes through Host, which loads a scene and runs text commands such as wait, left,
 * right, jump, escape, point and click, and then checks object activity, component fields, scene
 * names and printed console lines. Console output goes into a per-instance buffer, so printed
 * effects such as PlayOneShot or OpenURL can be asserted through Lines. Play loads a scene before
 * running commands, and Run continues in whatever scene is loaded, so a test can assert between
 * batches of commands. The redirected Console, Application.hasQuit and GridObject.LocationRegistry
 * are static, which is why the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each job of JOBS.md played through the example's scenes, frame by frame, as a player would
public class JobTests
{
    /// <summary>
    /// xUnit creates a new JobTests for each test, so each test reads only what it printed itself.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        // Console is process-wide, so two tests running at once would write into each other's
        // buffers.
        Console.SetOut(output);
        // Clears the static quit flag that the main menu's Quit choice leaves set, so it cannot
        // carry over into a later test.
        Application.hasQuit = false;
    }

    void Play(string scene, params string[] commands)
    {
        Host.Load(scene);
        Run(commands);
    }

    static void Run(params string[] commands)
    {
        foreach (string c in commands)
        {
            Host.Run(c);
        }
    }

    static GameObject Find(string name) => Host.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static Vector3 PlayerAt => Find("Player").transform.position;
    static PerspectiveFlattenInteraction.InteractMode Mode => Get<PerspectiveFlattenInteraction>("Player").interactMode;
    /// <summary>
    /// Removes a trailing '\r' so that Windows line endings still compare equal in Contains and
    /// DoesNotContain.
    /// </summary>
    string[] Lines => output.ToString().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
    /// <summary>
    /// Snaps each coordinate to the nearest whole number, turning positions into grid cells and
    /// near-axis directions into exact axes, e.g. (2.4, 0.2, -1.6) becomes (2, 0, -2).
    /// </summary>
    static Vector3 Rounded(Vector3 v) => new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));

    [Fact]
    public void WalkMovesAlongTheRightAxisAndAnimates()
    {
        Play("Building", "wait 2", "right 10");
        Assert.True(Get<Animator>("Player").bools["Walking"]);
        Run("wait 1");
        // -0.5 + 10 × 2 × 0.02 = -0.1, which is the starting x of -0.5 (also asserted after a
        // restart) plus 0.4. The following "wait 1" has to clear Walking.
        Assert.Equal(-0.5f + 10 * 2 * 0.02f, PlayerAt.x, 3);
        Assert.False(Get<Animator>("Player").bools["Walking"]);
        Run("left 5", "wait 1");
        // Continues from -0.1: five more steps of 2 × 0.02 to the left give -0.1 - 0.2 = -0.3.
        Assert.Equal(-0.3f, PlayerAt.x, 3);
    }

    [Fact]
    public void JumpOnlyWhileGrounded()
    {
        Play("Building", "jump");
        // The jump right after loading is ignored because the player has not landed yet.
        Assert.Equal(0, Get<Rigidbody>("Player").velocity.y);
        Run("wait 1", "jump");
        // sqrt(2 × 9.81 × 1) ≈ 4.43, the take-off speed that reaches a height of 1 under a gravity
        // of 9.81.
        Assert.Equal(Mathf.Sqrt(2 * 9.81f * 1), Get<Rigidbody>("Player").velocity.y, 3);
    }

    [Fact]
    public void CornerTurnsThePlayerAndTheShadowWall()
    {
        Play("Building", "right 120");
        Assert.Equal(PlayerFacingRotation.west, Get<PlayerController>("Player").currentFacingRotation);
        Assert.Equal(90, Find("Player").transform.eulerAngles.y);
        Assert.True(PlayerAt.z < 4);
        var projector = Get<Projector>("Shadow");
        // ~(1 << n) sets every bit except layer n, so the shadow projector skips every layer but
        // the west wall.
        Assert.Equal(~(1 << LayerMask.NameToLayer("WestProjectionWall")), projector.ignoreLayers);
        Assert.Equal(1f, projector.material.values["_XMultiplier"]);
        Run("left 1");
        // Turning around flips the shadow's horizontal multiplier from 1 to -1 and sets the offset
        // to 0.4.
        Assert.Equal(-1f, projector.material.values["_XMultiplier"]);
        Assert.Equal(0.4f, projector.material.values["_XOffset"]);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play("Building", "wait 2", "escape");
        Assert.True(Find("Pause Menu Canvas").activeSelf);
        float x = PlayerAt.x;
        Run("right 5");
        // While paused, movement commands must leave the position exactly unchanged.
        Assert.Equal(x, PlayerAt.x);
        Assert.Equal(PlayerState.paused, Get<PlayerController>("Player").currentState);
        Assert.False(Get<Animator>("Player").bools["Walking"]);
        Run("escape", "right 5");
        Assert.False(Find("Pause Menu Canvas").activeSelf);
        Assert.True(PlayerAt.x > x);
    }

    [Fact]
    public void HazardKillsAndEscapeIsIgnoredAfter()
    {
        Play("Building", "left 90");
        Assert.False(Find("Player").activeSelf);
        Assert.True(Find("Pause Menu Canvas").activeSelf);
        Run("escape");
        // After death, escape does not close the menu, so it stays up with isDead set.
        Assert.True(Find("Pause Menu Canvas").activeSelf && Get<PauseGame>("Player").isDead);
    }

    [Fact]
    public void PauseMenuRestartsOrGoesToMainMenu()
    {
        Play("Building", "right 10", "escape");
        GameObject old = Find("Player");
        Run("point Restart", "click", "wait 1");
        Assert.Equal("Building", Frame.scene);
        // The player object from before the restart must be gone, and the new one starts back at x
        // -0.5.
        Assert.True(old == null);
        Assert.Equal(-0.5f, PlayerAt.x);
        Assert.False(Find("Pause Menu Canvas").activeSelf);
        Run("escape", "point Main Menu", "click");
        Assert.Equal("MainMenu", Frame.scene);
    }

    [Fact]
    public void ClickCutsTheTouchedObject()
    {
        Play("Building", "wait 2", "click");
        Assert.Equal(PerspectiveFlattenInteraction.InteractMode.Break, Mode);
        Assert.DoesNotContain("PlayOneShot break", Lines);

        Run("right 22");
        Assert.True(Find("Cut Cube").activeSelf);
        Assert.False(Find("Cut Shelf").activeSelf);
        Assert.Equal(Find("Cube Mesh").transform.position, Find("Break Highlight").transform.position);
        Material overlay = Get<PerspectiveBreakHighlight>("Break Highlight").highlightOverlayMaterial;
        // Reads the overlay texture once per frame for 60 frames. Exactly two distinct textures
        // must appear, with 2 or 3 swaps between them, so the highlight blinks between two images.
        var seen = Enumerable.Range(0, 60).Select(i => { Run("wait 1"); return overlay.values["_MainTex"]; }).ToList();
        Assert.Equal(2, seen.Distinct().Count());
        Assert.InRange(Enumerable.Range(1, 59).Count(i => seen[i] != seen[i - 1]), 2, 3);

        Run("click");
        // The break sound was not printed after the first click in Break mode and is printed only
        // after this click on a touched object.
        Assert.Contains("PlayOneShot break", Lines);
        var cube = Get<PerspectiveFlattenObject>("Cube Mesh");
        Assert.False(Get<MeshRenderer>("Cube Mesh").enabled);
        // Breaking frees the cube's grid cell (1, 0, 4).
        Assert.False(GridObject.LocationRegistry.ContainsKey(new Vector3(1, 0, 4)));
        var camera = Get<Camera>("Flatten Camera");
        // Projects every mesh vertex through the flatten camera. The cropped rectangle must begin
        // at the leftmost projected x and span the projected height, to two decimal places.
        var screen = cube.meshFilter.sharedMesh.vertices.Select(v => camera.WorldToScreenPoint(cube.transform.TransformPoint(v))).ToList();
        Assert.Equal(screen.Min(p => p.x), cube.croppedRect.x, 2);
        Assert.Equal(screen.Max(p => p.y) - screen.Min(p => p.y), cube.croppedRect.height, 2);
        Transform shattered = Find("Shattered Projection(Clone)").transform;
        Assert.True(Vector3.Distance(shattered.position, cube.transform.position) < 0.6f);
        // The shattered copy must sit within 0.6 of the cube and be scaled vertically between 1
        // and 1.3.
        Assert.InRange(shattered.localScale.y, 1f, 1.3f);

        Run("wait 40");
        var piece = shattered.GetChild(1).GetComponent<Rigidbody>();
        Assert.True(piece.useGravity);
        Assert.True(piece.transform.localPosition != Vector3.zero);
        // Forty frames later, the second piece falls under gravity, has moved off its origin,
        // drifts toward -x and has shrunk.
        Assert.True(piece.velocity.x < 0 && piece.transform.localScale.x < 1);
        Assert.Equal(PerspectiveFlattenInteraction.InteractMode.Breaking, Mode);
        Run("wait 20");
        Assert.True(piece == null);
        // Twenty frames after that, the piece has been destroyed and the mode has moved from
        // Breaking to Build.
        Assert.Equal(PerspectiveFlattenInteraction.InteractMode.Build, Mode);
    }

    [Fact]
    public void ClickBuildsTheCutObjectOnAFreeCellAhead()
    {
        Play("Building", "right 20", "click", "wait 60", "left 30");
        var highlight = Get<PerspectiveBuildHighlight>("Build Highlight");
        Assert.True(Find("Build Cube").activeInHierarchy);
        Assert.Equal(new Vector3(-2, 0.5f, 4), highlight.transform.position);
        // An alpha of 0.1 marks a cell where nothing can be built, so the click below stays in
        // Build mode.
        Assert.Equal(0.1f, highlight.highlightMaterial.color.a, 3);
        Run("click");
        Assert.Equal(PerspectiveFlattenInteraction.InteractMode.Build, Mode);

        Run("right 2");
        // The target cell is the player's position pushed 1.25 along +x and rounded. The highlight
        // sits 0.5 above it and gets a stronger alpha.
        Vector3 cell = Rounded(PlayerAt + new Vector3(1.25f, 0, 0));
        Assert.Equal(cell + new Vector3(0, 0.5f, 0), highlight.transform.position);
        Assert.True(highlight.highlightMaterial.color.a > 0.1f);
        Run("click");
        Assert.Contains("PlayOneShot build", Lines);
        Assert.Equal(cell, Find("Cube").transform.position);
        Assert.True(Get<MeshRenderer>("Cube Mesh").enabled && Get<BoxCollider>("Cube Mesh").enabled);
        // A successful build places the cube on the cell, re-enables its renderer and collider,
        // registers it there, moves it to IgnoreProjector and returns to Break mode.
        Assert.Same(Get<GridObject>("Cube"), GridObject.LocationRegistry[cell]);
        Assert.Equal(LayerMask.NameToLayer("IgnoreProjector"), Find("Cube Mesh").layer);
        Assert.Equal(PerspectiveFlattenInteraction.InteractMode.Break, Mode);
    }

    [Fact]
    public void BuildCellFollowsATurnedPlayerAndHidesOutsideTheMap()
    {
        Play("Building", "right 20", "click", "wait 60", "right 85");
        var highlight = Get<PerspectiveBuildHighlight>("Build Highlight");
        // An alpha of 0 hides the highlight when the cell ahead is outside the map.
        Assert.Equal(0, highlight.highlightMaterial.color.a);
        Run("right 30");
        Assert.True(highlight.highlightMaterial.color.a > 0);
        // After the turn, the cell is 1.25 toward -z instead of +x.
        Assert.Equal(Rounded(PlayerAt - new Vector3(0, 0, 1.25f)) + new Vector3(0, 0.5f, 0), highlight.transform.position);
    }

    [Fact]
    public void FourIconsOpenTheDoorToTheMainMenu()
    {
        Play("Building", "right 240");
        for (int i = 1; i <= 4; i++)
        {
            Assert.True(Find("Icon " + i).activeSelf);
            // All four icons are shown and their triggers switched off, but the door stays closed
            // until the player walks on.
            Assert.False(Find("Icon Trigger " + i).activeSelf);
        }
        Assert.True(Find("Door").activeSelf);
        Assert.False(Find("Open Door").activeSelf);
        Run("right 15");
        Assert.True(Find("Open Door").activeSelf);
        Assert.False(Find("Closed Door").activeSelf);
        Run("wait 190");
        Assert.Equal("Building", Frame.scene);
        Run("wait 15");
        // The scene is still Building 190 frames after the door opens and is MainMenu 15 frames
        // later.
        Assert.Equal("MainMenu", Frame.scene);
    }

    [Fact]
    public void MainMenuFadesBeforeStartingAndTakesNoSecondChoice()
    {
        Play("MainMenu", "point Start", "click", "wait 25");
        // Lines starting with '[' are skipped, and the first two remaining lines must be Enter and
        // then Click.
        Assert.Equal(new[] { "Enter", "Click" }, Lines.Where(l => !l.StartsWith("[")).Take(2));
        // Twenty-five frames in, and 25 frames before the scene changes, the fade is about half
        // dark.
        Assert.InRange(Get<UnityEngine.UI.Image>("Fade To Black").color.a, 0.4f, 0.6f);
        Run("point Credits", "click");
        Assert.Contains("Exit", Lines);
        // A second choice during the fade only prints Exit and does not change the scene.
        Assert.Equal("MainMenu", Frame.scene);
        Run("wait 25");
        Assert.Equal("Building", Frame.scene);

        Play("MainMenu", "point Credits", "click");
        Assert.Equal("Credits", Frame.scene);
        Play("MainMenu", "point Quit", "click", "wait 100");
        Assert.Contains("Quit", Lines);
        // Quit sets the quit flag but leaves the scene as MainMenu.
        Assert.True(Application.hasQuit && Frame.scene == "MainMenu");
    }

    [Fact]
    public void CreditsOpenTheLinkAndGoBack()
    {
        Play("Credits", "point Link", "click");
        Assert.Contains("OpenURL " + Get<ClickToOpenHyperlink>("Link").URL, Lines);
        Run("point Back", "click");
        Assert.Equal("MainMenu", Frame.scene);
    }

    [Fact]
    public void WatcherAndSpotlightFollowThePlayer()
    {
        Play("Building", "wait 1");
        var light = Get<Light>("Spotlight");
        float angle = light.spotAngle, intensity = light.intensity;
        Run("right 60");
        Transform watcher = Find("Watcher").transform;
        Assert.Equal(new Vector3(0, PlayerAt.y, 0), watcher.position);
        // The watcher stays at the origin at the player's height and faces the player within 0.01.
        Assert.True(Vector3.Distance(watcher.forward, (PlayerAt - watcher.position).normalized) < 0.01f);
        // After the walk, the spotlight has widened and dimmed.
        Assert.True(light.spotAngle > angle && light.intensity < intensity);
    }

    [Fact]
    public void SceneDressingTurnsAndMakesItsQuad()
    {
        Play("MainMenu", "wait 50");
        // Fifty frames in, the cog's z rotation must be 80 to one decimal place.
        Assert.Equal(80, Find("Cog").transform.eulerAngles.z, 1);
        Mesh quad = Get<MeshFilter>("Backdrop").sharedMesh;
        Assert.Equal(4, quad.vertices.Length);
        //both halves wind the same way, so culling hides neither
        var turns = new[] { 0, 3 }.Select(t =>
        {
            Vector3 a = quad.vertices[quad.triangles[t]], b = quad.vertices[quad.triangles[t + 1]], c = quad.vertices[quad.triangles[t + 2]];
            // Sign of the 2D cross product (b - a) × (c - a): 1 for counter-clockwise, -1 for
            // clockwise and 0 for a flat triangle. For example, a (0,0), b (1,0), c (0,1) gives 1
            // × 1 - 0 × 0 = 1.
            return Math.Sign((b.x - a.x) * (c.y - a.y) - (c.x - a.x) * (b.y - a.y));
        }).ToList();
        // A nonzero sign rules out a degenerate triangle.
        Assert.True(turns[0] != 0 && turns[0] == turns[1]);
        Assert.Equal("Standard", Get<MeshRenderer>("Backdrop").sharedMaterial.shader.name);

        Play("Building", "wait 1");
        Transform cardboard = Find("Cardboard").transform, wood = Find("Wood").transform;
        Assert.Equal(new Vector3(1, 0, 0), Rounded(cardboard.right));
        // The cardboard may be rolled only about x, so its up vector rounds to one of four axis
        // directions.
        Assert.Contains(Rounded(cardboard.up), new[] { new Vector3(0, 1, 0), new Vector3(0, 0, 1), new Vector3(0, -1, 0), new Vector3(0, 0, -1) });
        Assert.Contains(Rounded(wood.right), new[] { new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(0, 1, 0) });
    }

    [Fact]
    public void GridRegistryRoundsRefusesTakenCellsAndFrees()
    {
        Play("Building", "wait 1");
        GridObject shelf = Get<GridObject>("Shelf"), cube = Get<GridObject>("Cube");
        shelf.UpdatePosition(new Vector3(2.4f, 0.2f, -1.6f));
        // The position (2.4, 0.2, -1.6) rounds to the cell (2, 0, -2), and the shelf's old cell
        // (-2, 0, 4) is freed.
        Assert.Same(shelf, GridObject.LocationRegistry[new Vector3(2, 0, -2)]);
        Assert.False(GridObject.LocationRegistry.ContainsKey(new Vector3(-2, 0, 4)));
        // (1.6, 0, -2.4) rounds to the shelf's cell, so the move throws and the registry keeps the
        // shelf.
        Assert.Throws<ArgumentException>(() => cube.UpdatePosition(new Vector3(1.6f, 0, -2.4f)));
        Assert.Same(shelf, GridObject.LocationRegistry[new Vector3(2, 0, -2)]);
        shelf.RemovePosition();
        Assert.False(GridObject.LocationRegistry.ContainsKey(new Vector3(2, 0, -2)));
    }

    [Fact]
    public void FlattenRefusedOffTheLayerAndWhenNotTouched()
    {
        Play("Building", "right 22");
        var cube = Get<PerspectiveFlattenObject>("Cube Mesh");
        var shelf = Get<PerspectiveFlattenObject>("Shelf Mesh");
        var collisions = Get<PlayerCollisions>("Player");
        Assert.True(collisions.TouchingFlattenableObject(cube));
        Assert.False(collisions.TouchingFlattenableObject(shelf));
        Assert.False(shelf.QueryBreak());
        // The shelf is off the flattenable layer, so flattening it only prints an error and leaves
        // its renderer on.
        Get<PerspectiveFlattenCamera>("Flatten Camera").FlattenObject(shelf);
        Assert.Contains("Error: GameObject is not in layer \"FlattenableObject\"!", Lines);
        Assert.False(shelf.IsObjectFlattenable());
        Assert.True(Get<MeshRenderer>("Shelf Mesh").enabled);
        Run("left 20");
        // After walking 20 steps back, the player is no longer touching the cube.
        Assert.False(collisions.TouchingFlattenableObject(cube));
    }
}
