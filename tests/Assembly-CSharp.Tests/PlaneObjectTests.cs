/*
 * Tests plane objects on a 1280 by 768 root plane: colliders and clicks, how visuals push alpha,
 * tint, scale, offset and shader values into their materials, alpha-masked hits, localised wrapped
 * text and font settings, movie playback through the SPlugins texture, particle planes, and rules
 * for visibility, colliders, clamps, line filling and movie duration. PlaneSceneTest builds the
 * root and an InputManager; tests attach controllers with Ctrl, position objects with Place, call
 * Run to activate the root for a frame, and press with ClickAt while Record logs the clicks,
 * enters and leaves.
 */
using System.Collections.Generic;
using System.IO;
using SPlugins;
using UnityEngine;
using Xunit;

/// <summary>
/// A 1280x768 game plane filling the screen: Place and At take world points (origin at the centre).
/// </summary>
public abstract class PlaneSceneTest : SceneTest
{
    /// <summary>
    /// Every test parents its objects here, and its size is the layout that Place and At assume.
    /// </summary>
    protected readonly SimpleGamePlane Root;

    protected PlaneSceneTest()
    {
        Root = Build<SimpleGamePlane>("plane");
        Root.LayerComponentSize = new Vector2(1280, 768);
        new GameObject("input").AddComponent<InputManager>();
    }

    protected void Run()
    {
        // The root is activated only after setup, so the frame that follows starts the whole
        // hierarchy with the settings in place.
        Root.gameObject.SetActive(true);
        UnityHost.RunFrame();
    }

    /// <summary>The controller on a child, with a material of that shader. Only an active visual finds it.</summary>
    protected static C Ctrl<C>(PlaneObject owner, Shader shader) where C : BasePlaneObjectControll
    {
        GameObject child = new GameObject(owner.name + "Ctrl");
        child.transform.parent = owner.transform;
        C controll = child.AddComponent<C>();
        // A null shader leaves the renderer's material alone, as the text test needs for its font
        // material.
        if (shader != null)
        {
            controll.renderer.sharedMaterial = new Material(shader);
        }
        return controll;
    }

    /// <summary>
    /// Converts a centre-origin point with y up into layer coordinates, whose y counts down: (0, 0)
    /// becomes (640, 384) and (10, 20) becomes (650, 364).
    /// </summary>
    protected static T Place<T>(T o, float x, float y, float w, float h, int layer = 1) where T : PlaneObject
    {
        o.LayerComponentSize = new Vector2(w, h);
        o.LayerComponentCoord = new Vector2(640 + x, 384 - y);
        o.LayerIndex = layer;
        o.CollisionDetection = true;
        return o;
    }

    /// <summary>
    /// Screen y counts up, so At(15, 0) is (655, 384) and At(0, 20) is (640, 404).
    /// </summary>
    protected static Vector2 At(float x, float y) { return new Vector2(640 + x, 384 + y); }

    protected static void ClickAt(int button, float x, float y)
    {
        UnityHost.Click(button, At(x, y));
        UnityHost.RunFrames(2);
    }

    /// <summary>
    /// Entries read "ID:ClickType", "ID:Enter" or "ID:Leave" in raise order across all given
    /// objects; each ID is read once, at subscription.
    /// </summary>
    protected static List<string> Record(params PlaneObject[] objects)
    {
        var log = new List<string>();
        foreach (PlaneObject o in objects)
        {
            string id = o.ArchitectureComponentID;
            o.ArchitectureComponentLogic.LogicEventRaised += e =>
            {
                if (e is MouseClickLogicEvent c) log.Add(id + ":" + c.ClickType);
                if (e is MouseEnterLogicEvent) log.Add(id + ":Enter");
                if (e is MouseLeaveLogicEvent) log.Add(id + ":Leave");
            };
        }
        return log;
    }
}

public class PlaneObjectTests : PlaneSceneTest
{
    /// <summary>
    /// "_Missing", used later, is not among these properties, so calls with it take the
    /// missing-property path.
    /// </summary>
    static readonly Shader Fx = new Shader("Test/Fx", "_Color", "_MainTex", "_Glow", "_Dir", "_SliceAmount", "_ValidTexture");

    [Fact]
    public void ColliderFollowsSizesAndOffsets_AndTakesTheClicks()
    {
        var door = Place(Build<PlaneObject>("door", Root.transform), 0, 0, 100, 50);
        var box = (BoxCollider)door.collider;
        // Without a custom box, the collider takes the layer size of 100 by 50 with zero depth.
        Assert.Equal(new Vector3(100, 50, 0), box.size);
        door.LayerComponentCoordOffset = new Vector2(2, 3);
        door.CustomizedBoxCollider = true;
        door.CustomBoxColliderSize = new Vector2(20, 10);
        door.CustomBoxColliderOffset = new Vector2(1, 0);
        Assert.Equal(new Vector3(20, 10, 0), box.size);
        // The centre (-1, -3) is the custom offset (1, 0) minus the layer offset (2, 3).
        Assert.Equal(new Vector3(-1, -3, 0), box.center);
        var log = Record(door);
        Run();

        // The object sits at its offset (2,3); the box centre is 2-1, 3-3 in the world.
        ClickAt(0, 1, 0);
        // The 20-wide box spans world x -9 to 11, so 15 is outside and the pointer leaves without
        // a click.
        ClickAt(0, 15, 0);
        Assert.Equal(new[] { "door:Enter", "door:LeftClick", "door:Leave" }, log);
    }

    [Fact]
    public void VisualPushesAlphaTintScaleHiddenPivotAndShaderPropertiesToItsMaterial()
    {
        var vase = Place(Build<PlaneTextureObject>("vase", Root.transform), 0, 0, 100, 50);
        var c = Ctrl<PlaneTextureObjectControll>(vase, Fx);
        var editing = Build<PlaneTextureObject>("editing");
        var editingCtrl = Ctrl<PlaneTextureObjectControll>(editing, Fx);
        Material shared = c.renderer.sharedMaterial;
        Run();

        vase.PlaneObjectAlpha = 0.3f;
        vase.TintColor = Color.red;
        vase.PlaneObjectScale = new Vector2(2, 1);
        vase.LayerComponentCoordOffset = new Vector2(2, 3);
        vase.SetShaderFloatProperty("_Glow", 0.7f);
        vase.SetShaderVectorProperty("_Dir", new Vector4(1, 2, 3, 4));
        // Setters for a property the shader lacks are ignored, so the getters return 0 and white.
        vase.SetShaderColorProperty("_Missing", Color.blue);
        vase.SetShaderFloatProperty("_Missing", 5f);
        // The first change while playing gives the renderer its own material, so the shared one
        // stays white.
        Assert.NotSame(shared, c.renderer.material);
        Assert.Equal(new Color(1, 0, 0, 0.3f), c.renderer.material.color);
        Assert.Equal(Color.white, shared.color);
        Assert.Equal(0.7f, vase.GetShaderFloatProperty("_Glow"));
        Assert.Equal(new Vector4(1, 2, 3, 4), vase.GetShaderVectorProperty("_Dir"));
        Assert.Equal(0f, vase.GetShaderFloatProperty("_Missing"));
        Assert.Equal(Color.white, vase.GetShaderColorProperty("_Missing"));
        // Scale (2, 1) times size (100, 50) gives a local scale of 200 by 50 with depth 0.01, and
        // the collider grows to match.
        Assert.Equal(new Vector3(200, 50, 0.01f), c.transform.localScale);
        Assert.Equal(new Vector3(200, 50, 0), ((BoxCollider)vase.collider).size);
        // The visual child sits at the negated layer offset.
        Assert.Equal(new Vector3(-2, -3, 0), c.transform.localPosition);
        vase.PlaneObjectHidden = true;
        Assert.False(c.renderer.enabled);

        // Not playing (the editor): the shared material itself changes.
        Application.isPlaying = false;
        editing.gameObject.SetActive(true);
        Material editingShared = editingCtrl.renderer.sharedMaterial;
        editing.PlaneObjectAlpha = 0.5f;
        // Outside play mode, material returns the shared material itself, so the alpha is written
        // to it.
        Assert.Same(editingShared, editingCtrl.renderer.material);
        Assert.Equal(0.5f, editingShared.color.a);
    }

    [Fact]
    public void TextureTilingOffsetAndAlphaMaskedHits()
    {
        var glass = Place(Build<PlaneTextureObject>("glass", Root.transform), 0, 0, 1, 1);
        var c = Ctrl<PlaneTextureObjectControll>(glass, Fx);
        // Place set the size to 1 by 1; it is enlarged to 100 by 100 here.
        glass.LayerComponentSize = new Vector2(100, 100);
        var tex = new Texture2D(4, 1) { wrapMode = TextureWrapMode.Clamp };
        tex.SetPixels(new[] { Color.clear, Color.clear, Color.white, Color.white });
        c.renderer.sharedMaterial.mainTexture = tex;
        glass.TextureTiling = new Vector2(2, 1);
        glass.MinAlphaForCollision = 0.5f;
        var log = Record(glass);
        Run();

        Assert.Equal(new Vector2(2, 1), c.renderer.material.mainTextureScale);
        glass.TextureOffset = new Vector2(0.25f, 0);
        Assert.Equal(new Vector2(0.25f, 0), c.renderer.material.mainTextureOffset);
        // With the left two texels clear and the right two white, the press at x -40 is expected
        // to fall below the 0.5 threshold and log nothing, while the press at x 40 logs Enter then
        // LeftClick.
        ClickAt(0, -40, 0);
        Assert.Empty(log);
        ClickAt(0, 40, 0);
        Assert.Equal(new[] { "glass:Enter", "glass:LeftClick" }, log);
        // A custom box skips the alpha test.
        glass.CustomizedBoxCollider = true;
        glass.CustomBoxColliderSize = new Vector2(100, 100);
        ClickAt(0, -40, 0);
        Assert.Equal("glass:LeftClick", log[^1]);
    }

    [Fact]
    public void TextShowsLocalisedWrappedTextWithFontSettings_AndFollowsThePack()
    {
        string resources = UnityHost.ResourcesPath;
        try
        {
            // Points resource loading at a temporary folder whose EN and DE packs map greeting to
            // different text; the old path is restored in finally.
            UnityHost.ResourcesPath = Path.Combine(DataFolder, "Resources");
            Directory.CreateDirectory(Path.Combine(UnityHost.ResourcesPath, "Languages"));
            foreach (var pack in new[] { ("EN", "Hello old friend"), ("DE", "Hallo alter Freund") })
            {
                File.WriteAllText(Path.Combine(UnityHost.ResourcesPath, "Languages", pack.Item1 + ".xml"),
                    "<language name=\"" + pack.Item1 + "\" title=\"t\"><item key=\"greeting\">" + pack.Item2 + "</item></language>");
            }
            var font = new Font("Serif") { material = new Material(Shader.Find("GUI/Text Shader")) };
            var label = Build<PlaneTextObject>("label", Root.transform);
            var c = Ctrl<PlaneTextObjectControll>(label, null);
            var tm = c.GetComponent<TextMesh>();
            tm.font = font; // as saved with the scene
            label.Text = "greeting";
            label.UseNewLineFill = true;
            // At six characters per line, "Hello old friend" breaks after each word, because
            // joining any two words goes past six.
            label.NumberOfCharactersForLine = 6;
            Run();

            Assert.Equal("Hello\nold\nfriend", tm.text);
            var sans = new Font("Sans") { material = new Material(Shader.Find("GUI/Text Shader")) };
            label.Font = sans;
            label.FontSize = 24;
            label.FontStyle = FontStyle.Bold;
            label.TextAnchor = TextAnchor.MiddleCenter;
            label.RichtText = false;
            label.CharacterSize = 2;
            Assert.Equal((sans, 24, FontStyle.Bold, TextAnchor.MiddleCenter, false, 2f),
                (tm.font, tm.fontSize, tm.fontStyle, tm.anchor, tm.richText, tm.characterSize));
            var order = ScriptableObject.CreateInstance<ProfileLocalisationSetLogicOrder>();
            order.LanguagePackName = "DE";
            // Switching to the DE pack through a logic order refreshes the label's text in the new
            // language.
            label.ArchitectureComponentLogic.ExecuteLogicOrder(order, NodeSlotsFlags.S0);
            Assert.Equal("Hallo\nalter\nFreund", tm.text);
            label.UseNewLineFill = false;
            label.Text = null;
            label.TextAsKey = false;
            // A null Text is expected to leave the stored key, which shows raw once TextAsKey is
            // off.
            Assert.Equal("greeting", tm.text);
            label.TextAsKey = true;
            label.Text = "nope";
            Assert.Equal("Key: nope is not in current language pack.", tm.text);

            label.IsDynamicFont = false;
            label.FontSize = 40;
            // With a non-dynamic font, size and style stay at 0 and Normal even after FontSize 40.
            Assert.Equal((0, FontStyle.Normal), (tm.fontSize, tm.fontStyle));
            var custom = new Material(Fx);
            label.CustomMaterial = custom;
            // While playing the renderer draws with its own copy, so fading it leaves the font's alone.
            Assert.NotSame(sans.material, c.renderer.material);
            Assert.Same(sans.material.shader, c.renderer.material.shader);
            label.UseCustomMaterial = true;
            // The custom material's shader is used only once UseCustomMaterial is set.
            Assert.Same(Fx, c.renderer.material.shader);
        }
        finally
        {
            UnityHost.ResourcesPath = resources;
        }
    }

    PlaneMovieTextureObject Movie(string file, out PlaneMovieTextureObjectControll c, out SPluginsMovieTexture player)
    {
        var movie = Build<PlaneMovieTextureObject>("movie", Root.transform);
        c = Ctrl<PlaneMovieTextureObjectControll>(movie, Fx);
        player = c.gameObject.AddComponent<SPluginsMovieTexture>();
        // The path is relative, and the test expects the player to load it from the data folder.
        c.PcMovieTexturePathForPlugin = file;
        return movie;
    }

    [Fact]
    public void MoviePlaysStopsResetsLoopsAndSlicesThroughThePlugin()
    {
        File.WriteAllText(Path.Combine(DataFolder, "intro.mp4"), "movie");
        var movie = Movie("intro.mp4", out var c, out var player);
        movie.Loop = true;
        movie.PlayOnStart = true;
        Run();

        Assert.True(movie.IsPlaying && player.IsPlaying && player.IsLooping);
        Assert.Equal(Path.Combine(DataFolder, "intro.mp4"), player.LoadedPath);
        Assert.Equal(1f, movie.GetShaderFloatProperty("_ValidTexture"));
        movie.SliceAmount = 0.25f;
        Assert.Equal(0.25f, c.renderer.material.GetFloat("_SliceAmount"));
        movie.StopMovieTexture();
        Assert.False(movie.IsPlaying || player.IsPlaying);
        movie.ResetMovieTexture();
        Assert.True(movie.IsPlaying && player.IsPlaying);

        // A missing file is logged and nothing plays.
        var lines = new List<string>();
        UnityHost.Log += lines.Add;
        c.PcMovieTexturePathForPlugin = "missing.mp4";
        movie.ResetMovieTexture();
        UnityHost.Log -= lines.Add;
        Assert.False(player.IsPlaying);
        Assert.Contains(lines, l => l.Contains("Result: FAILED"));
    }

    [Fact]
    public void ParticlePlaneHasUnitSizeAndTakesAlphaAndTintOnlyWhenAllowed()
    {
        var sparks = Build<PlaneParticleObject>("sparks", Root.transform);
        var c = Ctrl<PlaneParticleObjectControl>(sparks, Shader.Find("Particles/Additive"));
        Run();

        sparks.LayerComponentSize = new Vector2(50, 50);
        sparks.PlaneObjectScale = new Vector2(3, 2);
        // A particle plane's size stays 1 by 1, so the scale alone sets the visual: 3 by 2 with
        // depth 0.01.
        Assert.Equal(Vector2.one, sparks.LayerComponentSize);
        Assert.Equal(new Vector3(3, 2, 0.01f), c.transform.localScale);
        sparks.PlaneObjectAlpha = 0.4f;
        sparks.TintColor = Color.red;
        // Alpha and tint are refused while AllowParticleMaterialChange is off; once it is on, they
        // combine into _TintColor as red with alpha 0.4.
        Assert.Equal((1f, Color.white), (sparks.PlaneObjectAlpha, c.renderer.material.GetColor("_TintColor")));
        sparks.AllowParticleMaterialChange = true;
        sparks.PlaneObjectAlpha = 0.4f;
        sparks.TintColor = Color.red;
        Assert.Equal(new Color(1, 0, 0, 0.4f), c.renderer.material.GetColor("_TintColor"));
    }

    [Fact]
    public void NewLineFillingAlgRules()
    {
        // Words are joined while the line stays within the limit; "aaa bbb" would be 7 against 5,
        // so each word gets its own line.
        Assert.Equal("aaa\nbbb\nccc", PlaneTextObject.NewLineFillingAlg("aaa bbb ccc", 5));
        // A word longer than the limit is never split.
        Assert.Equal("abcdefgh\nij", PlaneTextObject.NewLineFillingAlg("abcdefgh ij", 3));
        // An existing newline is kept, and "ef gh", at 5 of 8, stays on one line.
        Assert.Equal("abcd\nef gh", PlaneTextObject.NewLineFillingAlg("abcd\nef gh", 8));
        // A limit of 0 returns the text unchanged; null input gives null with 0 but an empty
        // string with a positive limit.
        Assert.Equal("a b", PlaneTextObject.NewLineFillingAlg("a b", 0));
        Assert.Null(PlaneTextObject.NewLineFillingAlg(null, 0));
        Assert.Equal(string.Empty, PlaneTextObject.NewLineFillingAlg(null, 5));
    }

    [Fact]
    public void HiddenAndVisiblePrecedence()
    {
        var pic = Build<PlaneTextureObject>("pic", Root.transform);
        var r = Ctrl<PlaneTextureObjectControll>(pic, Fx).renderer;
        Run();

        // The renderer is on only while the object is not hidden and both its own layer and the
        // root's layer are visible; showing the root again does not undo the object's own hiding.
        pic.PlaneObjectHidden = true;
        Assert.False(r.enabled);
        pic.PlaneObjectHidden = false;
        Assert.True(r.enabled);
        pic.LayerVisible = false;
        pic.PlaneObjectHidden = false;
        Assert.False(r.enabled);
        pic.LayerVisible = true;
        Assert.True(r.enabled);
        Root.LayerVisible = false;
        Assert.False(r.enabled);
        pic.PlaneObjectHidden = true;
        Root.LayerVisible = true;
        Assert.False(r.enabled);
    }

    [Fact]
    public void ColliderIsOnOnlyWhileLayerEnabledDetectionAndObjectEnabledAllHold()
    {
        var o = Build<PlaneObject>("o", Root.transform);
        // Bit 0 sets LayerEnabled, bit 1 CollisionDetection and bit 2 PlaneObjectEnabled; the
        // collider is on only for i = 7, while CollisionOccured follows CollisionDetection alone.
        for (int i = 0; i < 8; i++)
        {
            o.LayerEnabled = (i & 1) != 0;
            o.CollisionDetection = (i & 2) != 0;
            o.PlaneObjectEnabled = (i & 4) != 0;
            Assert.Equal(i == 7, o.collider.enabled);
            Assert.Equal((i & 2) != 0, o.CollisionOccured(Vector3.zero));
        }
        // The root's LayerEnabled reaches the child's collider, and restoring it turns the
        // collider back on.
        Root.LayerEnabled = false;
        Assert.False(o.collider.enabled);
        Root.LayerEnabled = true;
        Assert.True(o.collider.enabled);
    }

    [Fact]
    public void AlphaSliceAndMaskClamps()
    {
        var movie = Movie("m.mp4", out var c, out _);
        Run();

        // Alpha and slice clamp to 0..1 both on the property and in the material, and
        // MinAlphaForCollision clamps the same way.
        Material m = c.renderer.material;
        movie.PlaneObjectAlpha = 1.3f;
        Assert.Equal((1f, 1f), (movie.PlaneObjectAlpha, m.color.a));
        movie.PlaneObjectAlpha = -0.5f;
        Assert.Equal((0f, 0f), (movie.PlaneObjectAlpha, m.color.a));
        movie.SliceAmount = 1.4f;
        Assert.Equal((1f, 1f), (movie.SliceAmount, m.GetFloat("_SliceAmount")));
        movie.SliceAmount = -0.2f;
        Assert.Equal((0f, 0f), (movie.SliceAmount, m.GetFloat("_SliceAmount")));
        var pic = Build<PlaneTextureObject>("pic");
        pic.MinAlphaForCollision = 2;
        Assert.Equal(1f, pic.MinAlphaForCollision);
        pic.MinAlphaForCollision = -1;
        Assert.Equal(0f, pic.MinAlphaForCollision);
    }

    [Fact]
    public void MovieDurationRule()
    {
        var movie = Movie("m.mp4", out _, out _);
        Run();

        // With no loop and no true duration the result is 0, looping gives 0.01 until
        // TrueDurationValue is set, and a negative value gives 0 when not looping.
        Assert.Equal(0f, movie.GetMovieTextureDuration());
        movie.Loop = true;
        Assert.Equal(0.01f, movie.GetMovieTextureDuration());
        movie.TrueDurationValue = 2.5f;
        Assert.Equal(2.5f, movie.GetMovieTextureDuration());
        movie.Loop = false;
        movie.TrueDurationValue = -3;
        Assert.Equal(0f, movie.GetMovieTextureDuration());
    }
}
