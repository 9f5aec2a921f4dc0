/*
 * Drives mouse input and in-game hints through scenes made of plane objects, and checks the
 * results through event logs, particle states and positions. Each test builds its objects under
 * Root, calls Run, and then advances time with UnityHost frames so that input and timed hint
 * iterations are processed. The hint tests share one setup path. Graph makes a scene graph whose
 * first node is current. Hints registers a glint particle and points InternalHintsManager at that
 * graph. NextGlint then samples one hint iteration at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InputAndHintsTests : PlaneSceneTest
{
    [Fact]
    public void LeftClickGoesToTheFrontMostHit_AndHoverSendsEnterAndLeave()
    {
        // back is larger and on layer 1, and front is smaller and on layer 2. Both cover the
        // origin, so a click there must reach front alone.
        var back = Place(Build<PlaneObject>("back", Root.transform), 0, 0, 200, 200, 1);
        var front = Place(Build<PlaneObject>("front", Root.transform), 0, 0, 100, 100, 2);
        var log = Record(back, front);
        Run();

        // The first ClickAt argument picks the button: 0 is logged as a left click here, and 1 as
        // a pinch in the next test. Arriving over front is logged as Enter just before the click.
        ClickAt(0, 0, 0);
        Assert.Equal(new[] { "front:Enter", "front:LeftClick" }, log);
        log.Clear();
        // Both moves stay over back, and only the second one leaves front's area. The log
        // therefore gets exactly one Leave and one Enter, and nothing from the first move.
        UnityHost.MouseMove(At(70, 0));
        UnityHost.RunFrame();
        UnityHost.MouseMove(At(80, 0));
        UnityHost.RunFrame();
        Assert.Equal(new[] { "front:Leave", "back:Enter" }, log);
        log.Clear();
        // With front disabled, the click at the origin falls through to back. The later click at
        // (500, 300) lies outside both objects and sends back its Leave.
        front.PlaneObjectEnabled = false;
        ClickAt(0, 0, 0);
        ClickAt(0, 500, 300);
        Assert.Equal(new[] { "back:LeftClick", "back:Leave" }, log);
        log.Clear();
        // With mouse input off in GameVisualisationManager, neither the click nor the hover is
        // logged.
        GameVisualisationManager.Instance.MouseInputEnabled = false;
        ClickAt(0, 0, 0);
        Assert.Empty(log);
    }

    [Fact]
    public void RightClickPinchesEveryPinchObject_UnlessInputIsOffADialogRunsOrInMainMenu()
    {
        // lamp is built but never placed, so the left click at the same point logs nothing. The
        // right click still reaches it as a Pinch because PinchDetection is on.
        var lamp = Build<PlaneObject>("lamp", Root.transform);
        lamp.PinchDetection = true;
        var log = Record(lamp);
        Run();

        ClickAt(1, 300, 200);
        ClickAt(0, 300, 200);
        Assert.Equal(new[] { "lamp:Pinch" }, log);
        // The finally block resets the static dialog flag even if the click throws, so later tests
        // do not run with a dialog marked active.
        try
        {
            DialogSystemComponentLogic.IsDialogActive_HAX = true;
            ClickAt(1, 0, 0);
        }
        finally
        {
            DialogSystemComponentLogic.IsDialogActive_HAX = false;
        }
        // Loading MainMenu blocks pinching. Chapter1 is loaded back before input is turned off, so
        // the last click is blocked by the input flag alone.
        Application.LoadLevel("MainMenu");
        ClickAt(1, 0, 0);
        Application.LoadLevel("Chapter1");
        GameVisualisationManager.Instance.MouseInputEnabled = false;
        ClickAt(1, 0, 0);
        Assert.Single(log);

        // Switching pinch off before the object goes still unsubscribes it.
        GameVisualisationManager.Instance.MouseInputEnabled = true;
        lamp.PinchDetection = false;
        Object.Destroy(lamp.gameObject);
        ClickAt(1, 0, 0);
        Assert.Single(log);
        // The destroyed lamp must neither log a pinch nor raise an exception in the frame that
        // handles the click.
        Assert.Empty(UnityHost.Exceptions);
    }

    static ParticleSystem Particle(string name)
    {
        return new GameObject(name).AddComponent<ParticleSystem>();
    }

    [Fact]
    public void GlobalParticleManagerPlaysTheNamedParticleWhereAsked()
    {
        // GlobalParticles starts with a null entry, so the name lookup must step over empty slots.
        // An unknown name such as smoke plays nothing.
        ParticleSystem glint = Particle("glint"), spark = Particle("spark");
        GlobalParticleManager particles = GlobalParticleManager.Instance;
        particles.GlobalParticles.AddRange(new[] { null, glint, spark });

        particles.ShowGlobalParticle("smoke", Vector3.one);
        Assert.False(glint.isPlaying || spark.isPlaying);
        particles.ShowGlobalParticle("spark", new Vector3(5, 6, 0));
        Assert.Equal((false, true, new Vector3(5, 6, 0)), (glint.isPlaying, spark.isPlaying, spark.transform.position));
        UnityHost.MouseMove(new Vector2(740, 300));
        UnityHost.RunFrame();
        // A frame is run after the move, and only then is the position read. The expected vector
        // is what the manager maps screen point (740, 300) to.
        Assert.Equal(new Vector3(100, -84, 0), GlobalParticleManager.MousePositionForGlobalParticle());
    }

    SceneDefinitionGraph Graph(params SceneDefinitionGraphNode[] nodes)
    {
        var graph = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
        graph.NodesList.AddRange(nodes);
        // The first node given becomes the current scene node, so callers list the node they want
        // hints for first.
        graph.CurrentSceneDefinitionNode = nodes[0];
        return graph;
    }

    static SceneDefinitionGraphNode Node(string id)
    {
        var node = ScriptableObject.CreateInstance<SceneDefinitionGraphNode>();
        node.SceneID = id;
        return node;
    }

    InternalHintsManager Hints(SceneDefinitionGraph graph, out ParticleSystem glint)
    {
        glint = Particle("glint");
        GlobalParticleManager.Instance.GlobalParticles.Add(glint);
        InternalHintsManager hints = InternalHintsManager.Instance;
        hints.SourceGraph = graph;
        // One-second iterations with at most one particle each let NextGlint see exactly one glint
        // position per sample.
        hints.IterationDuration = 1;
        hints.ShowMaxParticlesInOneIteration = 1;
        return hints;
    }

    /// <summary>Where the glint played over the next second, or null.</summary>
    static Vector3? NextGlint(ParticleSystem glint)
    {
        // Stopping the glint first means a later isPlaying can only come from a glint started in
        // the two half-second frames, which together span one iteration.
        glint.Stop();
        UnityHost.RunFrames(2, 0.5f);
        return glint.isPlaying ? glint.transform.position : null;
    }

    [Fact]
    public void HintsGlintOnVisibleEnabledObjectsOfTheCurrentSceneNode()
    {
        SceneDefinitionGraphNode hall = Node("hall"), cellar = Node("cellar");
        var hints = Hints(Graph(hall, cellar), out var glint);
        var a = Place(Build<PlaneObject>("a", Root.transform), 0, 0, 10, 10);
        var b = Place(Build<PlaneObject>("b", Root.transform), 100, 0, 10, 10);
        var hidden = Place(Build<PlaneObject>("hidden", Root.transform), 200, 0, 10, 10);
        var d = Place(Build<PlaneObject>("d", Root.transform), 0, -100, 10, 10);
        var e = Place(Build<PlaneObject>("e", Root.transform), 300, 300, 10, 10);
        hidden.PlaneObjectHidden = true;
        d.CustomizedBoxCollider = true;
        d.CustomBoxColliderOffset = new Vector2(10, 5);
        var hallHints = new InternalHintDescriptor(hall);
        hallHints.PlaneObjectsList.AddRange(new[] { a, b, hidden, null, d });
        var cellarHints = new InternalHintDescriptor(cellar);
        cellarHints.PlaneObjectsList.Add(e);
        hints.InternalHintsDescriptors.AddRange(new[] { hallHints, cellarHints });
        Run();

        // The first glint waits a whole iteration: there is none after half a second and one after
        // the full second.
        UnityHost.RunFrame(0.5f);
        Assert.False(glint.isPlaying);
        UnityHost.RunFrame(0.5f);
        Assert.True(glint.isPlaying);
        // The allowed glints are a, b and d. d's position (0, -100) plus its custom collider
        // offset (10, 5) gives (10, -95). hidden, the null entry and the cellar object e must
        // never be picked, and the z is -30 for all of them.
        var allowed = new List<Vector3?> { new Vector3(0, 0, -30), new Vector3(100, 0, -30), new Vector3(10, -95, -30) };
        // Ten samples make it likely that a wrongly included object would show up.
        for (int i = 0; i < 10; i++)
        {
            Assert.Contains(NextGlint(glint), allowed);
        }
        // Hidden and disabled objects both drop out, which leaves d as the only candidate. Once
        // d's layer is invisible too, there is no glint at all.
        a.PlaneObjectHidden = true;
        b.PlaneObjectEnabled = false;
        Assert.Equal(allowed[2], NextGlint(glint));
        d.LayerVisible = false;
        Assert.Null(NextGlint(glint));
        // Changing the graph's current node switches hints to that node's descriptor. A node with
        // no descriptor, such as attic, gives no glint.
        hints.SourceGraph.CurrentSceneDefinitionNode = cellar;
        Assert.Equal(new Vector3(300, 300, -30), NextGlint(glint));
        hints.SourceGraph.CurrentSceneDefinitionNode = Node("attic");
        Assert.Null(NextGlint(glint));
    }

    [Fact]
    public void HintsAreOffForAnExpertProfile()
    {
        SceneDefinitionGraphNode hall = Node("hall");
        var hints = Hints(Graph(hall), out var glint);
        var a = Place(Build<PlaneObject>("a", Root.transform), 0, 0, 10, 10);
        hints.InternalHintsDescriptors.Add(new InternalHintDescriptor(hall));
        hints.InternalHintsDescriptors[0].PlaneObjectsList.Add(a);
        // Expert is set before Run, so ten half-second frames cover five iterations with hints
        // inactive and no glint.
        ProfileManager.Instance.ActiveProfile.PlayerDifficulty = ProfileDifficultyEnum.Expert;
        Run();

        UnityHost.RunFrames(10, 0.5f);
        Assert.False(hints.InternalHintsActive || glint.isPlaying);
    }

    [Fact]
    public void UpdateDescriptorsFromSourceKeepsOneDescriptorPerSceneNode()
    {
        SceneDefinitionGraphNode hall = Node("hall"), cellar = Node("cellar"), gone = Node("gone");
        // The null between hall and cellar checks that empty graph entries are skipped.
        var hints = Hints(Graph(hall, null, cellar), out _);
        var a = Build<PlaneObject>("a", Root.transform);
        var hallHints = new InternalHintDescriptor(hall);
        hallHints.PlaneObjectsList.AddRange(new[] { a, null });
        // The list holds a null entry, a descriptor for gone (a node not in the graph) and a
        // descriptor with no node, and all three must be dropped.
        hints.InternalHintsDescriptors.AddRange(new[] { null, new InternalHintDescriptor(gone), hallHints, new InternalHintDescriptor(null) });

        // Calling the update twice must give the same result: one descriptor per graph node, in
        // graph order. The existing hall descriptor is kept as the same instance, and one for
        // cellar is added.
        hints.UpdateDescriptorsFromSource();
        hints.UpdateDescriptorsFromSource();
        Assert.Equal(new[] { hall, cellar }, hints.InternalHintsDescriptors.ConvertAll(h => h.SceneDefGraphNode));
        Assert.Same(hallHints, hints.InternalHintsDescriptors[0]);
        // The kept descriptor loses its null object entry, while a stays.
        Assert.Equal(new[] { a }, hallHints.PlaneObjectsList);
    }
}
