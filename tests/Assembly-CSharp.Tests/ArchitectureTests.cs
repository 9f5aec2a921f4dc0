/*
 * Tests the component architecture in a scene: finding parts, components and planes by ID, layout
 * and depth order, visibility and enabled state passed down to planes, save and load across a
 * rebuilt component, logic orders and their finish slots, GUI colour, and the rules for IDs,
 * notes, sizes and layer sorting. The tests configure objects made with Build before activating
 * them, then run frames through UnityHost so that start-up code sees those settings. SavingLogic
 * and ColorProbeLogic record saved state and the colour seen while drawing.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ArchitectureTests : SceneTest
{
    /// <summary>
    /// Builds a texture plane whose child holds the controller; that child's renderer gets a
    /// material, and tests later reach it with GetComponentInChildren on the plane.
    /// </summary>
    private static PlaneTextureObject PlaneWithControll(string id, Transform parent)
    {
        PlaneTextureObject plane = Build<PlaneTextureObject>(id, parent);
        GameObject visual = new GameObject(id + "Visual");
        visual.transform.parent = plane.transform;
        visual.AddComponent<PlaneTextureObjectControll>().renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        return plane;
    }

    /// <summary>
    /// Every event the logic raises is appended in raise order, and the handler stays subscribed
    /// for the rest of the test.
    /// </summary>
    private static List<BaseLogicEvent> Listen(BaseArchitectureComponent component)
    {
        List<BaseLogicEvent> events = new List<BaseLogicEvent>();
        component.ArchitectureComponentLogic.LogicEventRaised += events.Add;
        return events;
    }

    [Fact]
    public void HierarchyIsFoundByIdPositionedAndPushesVisibilityAndEnabledDown()
    {
        SimpleGamePart part = Build<SimpleGamePart>("Part");
        SimpleGameComponent component = Build<SimpleGameComponent>("Component", part.transform);
        PlaneTextureObject front = PlaneWithControll("Front", component.transform);
        PlaneTextureObject back = PlaneWithControll("Back", component.transform);
        front.LayerIndex = 2;
        back.LayerIndex = 1;
        front.CollisionDetection = true;
        component.LayerComponentSize = new Vector2(100, 100);
        front.LayerComponentCoord = new Vector2(10, 20);
        part.gameObject.SetActive(true);
        UnityHost.RunFrame();

        BaseArchitectureComponent found;
        Assert.True(ComponentManager.RetrieveAnyObject("Component", out found));
        Assert.Same(component, found);
        Assert.Same(part, GeneralCommands.Get_BaseArchitectureComponent_FromScene("Part"));
        Assert.Same(front, GeneralCommands.Get_PlaneObjectVisual_FromScene("Front"));
        Assert.Equal("Front", front.ArchitectureComponentLogic.ArchitectureComponentID);
        PlaneObject notPlane;
        // A plain component ID and an unknown ID both fail here, so RetrievePlaneObject matches
        // planes only.
        Assert.False(ComponentManager.RetrievePlaneObject("Component", out notPlane));
        Assert.False(ComponentManager.RetrievePlaneObject("Missing", out notPlane));

        // Coord (10, 20) inside the 100 by 100 component gives local (-40, 30): 10 minus half the
        // width in x, and half the height minus 20 in y.
        Assert.Equal(-40f, front.transform.localPosition.x, 3);
        Assert.Equal(30f, front.transform.localPosition.y, 3);

        List<PlaneObject> planes = new List<PlaneObject> { back, front };
        // back has LayerIndex 1 and front has 2; the ascending depth order is expected to put
        // front first.
        planes.Sort(PlaneObjectDepthComparer.SortPlaneObjectsByRealDepthAscendant());
        Assert.Same(front, planes[0]);

        Renderer renderer = front.GetComponentInChildren<Renderer>();
        Assert.True(renderer.enabled);
        // Hiding the part reaches the renderer two levels down, on front's visual child.
        part.LayerVisible = false;
        Assert.False(renderer.enabled);
        Assert.True(front.collider.enabled);
        // LayerEnabled travels down the same way but reaches the collider, which was on because
        // front has CollisionDetection.
        part.LayerEnabled = false;
        Assert.False(front.collider.enabled);
    }

    [Fact]
    public void SavedComponentIsRestoredBeforeStartInitInANewScene()
    {
        SavingPart part = Build<SavingPart>("SavedPart");
        part.PerformSaveAndLoad = true;
        part.SceneInitOnStartFlag = true;
        List<BaseLogicEvent> events = Listen(part);
        part.gameObject.SetActive(true);
        // After two frames the events are expected as loaded, then StartInit, then the sceneInit
        // signal that SceneInitOnStartFlag asks for.
        UnityHost.RunFrames(2);

        Assert.Collection(events,
            e => Assert.IsType<ObjectLoadedLogicEvent>(e),
            e => Assert.IsType<StartInitLogicEvent>(e),
            e => Assert.Equal("sceneInit", ((SignalEvent)e).Signal));
        Assert.Same(part.ArchitectureComponentLogic, events[0].Sender);

        ((SavingLogic)part.ArchitectureComponentLogic).State = "changed";
        // Clearing the visualisation destroys the part, so Unity's overloaded == reports it as
        // null and its ID leaves the registry.
        part.ClearVisualisation();
        Assert.True(part == null);
        BaseArchitectureComponent gone;
        Assert.False(ComponentManager.RetrieveAnyObject("SavedPart", out gone));

        // A new part under the same ID with saving on; the listener copies State at StartInit, so
        // "changed" there shows the first part's data was loaded before StartInit.
        SavingPart again = Build<SavingPart>("SavedPart");
        again.PerformSaveAndLoad = true;
        SavingLogic againLogic = (SavingLogic)again.ArchitectureComponentLogic;
        again.ArchitectureComponentLogic.LogicEventRaised += e =>
        {
            if (e is StartInitLogicEvent)
            {
                againLogic.StateAtStartInit = againLogic.State;
            }
        };
        again.gameObject.SetActive(true);
        UnityHost.RunFrame();
        Assert.Equal("changed", againLogic.StateAtStartInit);
    }

    [Fact]
    public void MultipleInstanceComponentsAreNeitherSavedNorLoaded()
    {
        SimpleGamePart part = Build<SimpleGamePart>("SharedPart");
        part.PerformSaveAndLoad = true;
        part.AllowMultipleInstances = true;
        part.gameObject.SetActive(true);
        UnityHost.RunFrame();
        // Even after an explicit save, no data is stored under the ID while AllowMultipleInstances
        // is set.
        part.SaveToFile();

        Assert.Null(MonoSingleton<ProfileManager>.Instance.LoadObjectData("SharedPart"));
    }

    [Fact]
    public void LogicOrdersHandOutSlotsAndAlphaFollowsTheCurve()
    {
        SimpleGamePart part = Build<SimpleGamePart>("Part");
        PlaneTextureObject plane = PlaneWithControll("Plane", part.transform);
        part.gameObject.SetActive(true);
        UnityHost.RunFrame();
        ArchitectureComponentLogic logic = plane.ArchitectureComponentLogic;
        List<NodeSlotsFlags> finished = new List<NodeSlotsFlags>();
        logic.LogicOrderFinished += (order, outSlots) => finished.Add(outSlots);

        ProfileDifficultyQueryLogicOrder query = ScriptableObject.CreateInstance<ProfileDifficultyQueryLogicOrder>();
        query.DifficultyQuery = MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty;
        // The difficulty query finishes at once and hands its input slot S0 straight out.
        logic.ExecuteLogicOrder(query, NodeSlotsFlags.S0);
        Assert.Equal(new[] { NodeSlotsFlags.S0 }, finished);

        // A one-second linear fade: after 5 frames of 0.1 s the curve is at 0.5 and the order is
        // still running; after 10 frames it reaches 1 and finishes.
        logic.ExecuteLogicOrder(GeneralCommands.CreateChangeAlphaLogicOrderOverTime(plane, 1f, AnimationCurve.Linear(0, 0, 1, 1)), NodeSlotsFlags.None);
        UnityHost.RunFrames(5, 0.1f);
        Assert.Equal(0.5f, plane.PlaneObjectAlpha, 3);
        Assert.Single(finished);
        UnityHost.RunFrames(5, 0.1f);
        Assert.Equal(1f, plane.PlaneObjectAlpha, 3);
        Assert.Equal(2, finished.Count);
    }

    [Fact]
    public void GuiColorReachesTheLogicAndTheDrawing()
    {
        ColorProbeComponent menu = Build<ColorProbeComponent>("Menu");
        // The colour is set before activation and is expected both in the logic and in GUI.color
        // while the logic draws.
        menu.GUIColor = Color.red;
        menu.gameObject.SetActive(true);
        UnityHost.RunFrame();

        ColorProbeLogic logic = (ColorProbeLogic)menu.ArchitectureComponentLogic;
        Assert.Equal(Color.red, logic.GUIColor);
        Assert.Equal(Color.red, logic.ColorWhileDrawing);
    }

    [Fact]
    public void IdsNotesAndSizesKeepTheirRules()
    {
        SimpleGamePart part = Build<SimpleGamePart>("Kept");
        // Null and empty IDs are ignored, so "Kept" stays on the component and its logic; a null
        // Note reads back as empty, and a negative width becomes 0.
        part.ArchitectureComponentID = null;
        part.ArchitectureComponentID = string.Empty;
        part.Note = null;
        part.LayerComponentSize = new Vector2(-5, 7);

        Assert.Equal("Kept", part.ArchitectureComponentID);
        Assert.Equal("Kept", part.ArchitectureComponentLogic.ArchitectureComponentID);
        Assert.Equal(string.Empty, part.Note);
        Assert.Equal(new Vector2(0, 7), part.LayerComponentSize);

        SimpleGamePart low = Build<SimpleGamePart>("Low");
        SimpleGamePart high = Build<SimpleGamePart>("High");
        // Only high gets an index, 3, so the ascending sort puts low first.
        high.LayerIndex = 3;
        List<BaseLayerComponent> layers = new List<BaseLayerComponent> { high, low };
        layers.Sort(LayerComponentComparer.SortLayerComponentsByLayerIndexAscendant());
        Assert.Equal(new BaseLayerComponent[] { low, high }, layers);
    }
}

/// <summary>
/// A part whose logic saves one string, as the project's saving logics do.
/// </summary>
[RequireComponent(typeof(SavingLogic))]
public class SavingPart : SimpleGamePart
{
}

/// <summary>
/// Saves State as a one-element array and restores it from the first element; with no data State
/// stays "initial".
/// </summary>
public class SavingLogic : GraphicArchitectureComponentLogic
{
    public string State = "initial";
    public string StateAtStartInit;

    public override void LoadObjectFromSavedData(string[] dataHolders)
    {
        if (dataHolders != null)
        {
            State = dataHolders[0];
        }
    }

    public override string[] GetObjectDataForSaving()
    {
        return new[] { State };
    }
}

/// <summary>
/// A GUI component whose logic reads GUI.color while it draws.
/// </summary>
[RequireComponent(typeof(ColorProbeLogic))]
public class ColorProbeComponent : WithGUIElementsComponent
{
}

/// <summary>
/// Reads GUI.color after the base draw so the test can compare it with GUIColor.
/// </summary>
public class ColorProbeLogic : WithGUIElementsComponentLogic
{
    public Color ColorWhileDrawing;

    public override void OnGUI()
    {
        base.OnGUI();
        ColorWhileDrawing = GUI.color;
    }
}
