// The editor tools, with the stand-in in edit mode (Application.isPlaying false) where the
// editor runs them: OnValidate on an Inspector change, a [ContextMenu] item, and stage authoring.
using System;
using System.Linq;
using System.Reflection;
using Play;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks three editor tools with EngineHost.Playing set false, so Application.isPlaying reports
/// edit mode: the ad area viewer through validation, the map setter through its context-menu method
/// found by reflection, and the floor's check of what stands on each part. Private fields are
/// filled and read by name through Build, and values of the viewer's non-public nested enums are
/// made by Choice from their names.
/// </summary>
public class EditorToolTests : GameTest
{
    /// <summary>
    /// Finds the viewer's non-public nested enum by name and parses the value, so choices can be
    /// passed that the code cannot name directly.
    /// </summary>
    static object Choice(string type, string name) =>
        Enum.Parse(typeof(AdRegionViewer).GetNestedType(type, BindingFlags.NonPublic), name);

    /// <summary>
    /// Each of the four areas is a child object wired to its field; the object is activated only
    /// after the areas and both choices are set.
    /// </summary>
    static AdRegionViewer NewViewer(string banner, string rectangle)
    {
        var go = Build.Obj("AdRegion", active: false);
        var fields = new[] { "_topBanner", "_topBigBanner", "_bottomBanner", "_resultRectangle" }
            .Select(f => (f, (object)Build.Obj(f, go.transform))).ToList();
        fields.Add(("_bannerType", Choice("BannerType", banner)));
        fields.Add(("_rectangleType", Choice("RectangleType", rectangle)));
        var viewer = Build.Add<AdRegionViewer>(go, fields.ToArray());
        go.SetActive(true);
        return viewer;
    }

    /// <summary>
    /// Reads which areas are active, in the order top, big top, bottom, result rectangle.
    /// </summary>
    static bool[] Shown(AdRegionViewer viewer) =>
        new[] { "_topBanner", "_topBigBanner", "_bottomBanner", "_resultRectangle" }.Select(f => ((GameObject)Build.Get(viewer, f)).activeSelf).ToArray();

    [Fact]
    public void AdRegionViewerShowsTheChosenAdAreasInTheEditorAndIsGoneAtPlay()
    {
        EngineHost.Playing = false;
        // On an iPad model the top banner is halved in scale; TopAndBottom with Result shows every
        // area except the big top.
        SystemInfo.deviceModel = "iPad";
        var viewer = NewViewer("TopAndBottom", "Result");
        EngineHost.Validate(viewer);
        Assert.Equal(new[] { true, false, true, true }, Shown(viewer));
        Assert.Equal(Vector3.one * 0.5f, viewer.transform.Find("_topBanner").localScale);

        // Switching to BigTop with no rectangle leaves only the big top area shown.
        Build.Set(viewer, "_bannerType", Choice("BannerType", "BigTop"));
        Build.Set(viewer, "_rectangleType", Choice("RectangleType", "None"));
        EngineHost.Validate(viewer);
        Assert.Equal(new[] { false, true, false, false }, Shown(viewer));
        // In edit mode a frame leaves the viewer in place.
        EngineHost.Frame();
        Assert.True(viewer);

        // At play the viewer and its banner child are both destroyed within one frame.
        EngineHost.Playing = true;
        var played = NewViewer("Top", "None");
        var banner = played.transform.GetChild(0).gameObject;
        EngineHost.Frame();
        Assert.False(played || banner);
    }

    [Fact]
    public void MapObjectSetterLaysTheChildrenOnAGridFromItsContextMenu()
    {
        EngineHost.Playing = false;
        var go = new GameObject("Setter");
        for (int i = 0; i < 6; i++) Build.Obj("Child" + i, go.transform, 9, 9, 9);
        var setter = go.AddComponent<MapObjectSetter>();
        // Single demands exactly one method, public or not, with a "Set" context-menu item, and
        // Invoke calls it as the menu would.
        var item = typeof(MapObjectSetter).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
            .Single(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == "Set");
        item.Invoke(setter, null);
        // Six children starting at (9, 9, 9) go in rows of five, x from -2 to 2 at y 0, and the
        // sixth starts the next row at z 1.
        Assert.Equal(new[] { new Vector3(-2, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 0, 0), new Vector3(-2, 0, 1) },
            go.transform.Cast<Transform>().Select(t => t.localPosition));
    }

    /// <summary>
    /// A named block with a BoxCollider at (x, y, z), tagged when a tag is given.
    /// </summary>
    static GameObject Block(string name, Transform parent, float x, float y, float z = 0, string tag = null)
    {
        var go = Build.Obj(name, parent, x, y, z, tag);
        go.AddComponent<BoxCollider>();
        return go;
    }

    [Fact]
    public void FloorCheckRidingObjectMarksEachPartWithARideableObjectAboveAndPicksItsMesh()
    {
        EngineHost.Playing = false;
        // Stage1 is registered empty and loaded as the current scene.
        EngineHost.RegisterScene("Stage1", () => { });
        EngineHost.LoadScene("Stage1");
        foreach (var n in new[] { "Floor0", "Floor1" }) EngineHost.RegisterResource("Prefab/Mesh/Floor/" + n, () => new Mesh());
        // LoadAll sorts by path, so Floor0 is meshes[0] and Floor1 is meshes[1].
        var meshes = Resources.LoadAll<Mesh>("Prefab/Mesh/Floor");

        var floor = new GameObject("Floor").AddComponent<Floor>();
        // Five floor parts at x -2 to 2, tagged FloorChild, all starting with the first mesh.
        var parts = new[] { -2f, -1f, 0f, 1f, 2f }.Select(x => Block("Part" + x, floor.transform, x, 0, 0, "FloorChild")).ToList();
        foreach (var p in parts) p.AddComponent<MeshFilter>().sharedMesh = meshes[0];
        // One block stands over each part: a MapObject over -2, a MapObject tagged NoRiding over
        // 0, a plain block over 2, an ObstacleFloor over -1, and a Goal with a God child over 1.
        Block("Rock", null, -2, 1).AddComponent<MapObject>();
        Block("Sign", null, 0, 1, 0, "NoRiding").AddComponent<MapObject>();
        Block("Cloud", null, 2, 1);
        Block("Trap", null, -1, 1).AddComponent<ObstacleFloor>();
        var goal = Block("Goal", null, 1, 1);
        Build.Obj("Logo", goal.transform).AddComponent<God>();
        goal.AddComponent<Goal>();
        // A floor with nothing above it, set apart at z 5.
        var lone = Block("Lone", null, 0, 0, 5).AddComponent<Floor>();

        floor.CheckRidingObject();
        lone.CheckRidingObject();
        // Only the part under the untagged MapObject counts as ridden; every other kind of block
        // above leaves false.
        Assert.Equal(new[] { true, false, false, false, false }, (System.Collections.Generic.List<bool>)Build.Get(floor, "_isRidingObjectList"));
        Assert.Equal(new[] { false }, (System.Collections.Generic.List<bool>)Build.Get(lone, "_isRidingObjectList"));
        // Both end parts take the second mesh, whether ridden or not, and the three inner parts
        // keep the first.
        Assert.Equal(new[] { meshes[1], meshes[0], meshes[0], meshes[0], meshes[1] }, parts.Select(p => p.GetComponent<MeshFilter>().sharedMesh));
    }
}
