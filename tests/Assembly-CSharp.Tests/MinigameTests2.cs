/*
 * Plays four kinds of minigame as scenes of textured plane objects, calling each logic's public
 * action methods and running frames so that fades and moves can finish. Run hooks the logic's
 * LogicEventRaised into the shared _signals list before the game object is activated, so every
 * signal from the first frame on is recorded. Ended reads that same list. Sound registers audio
 * items with AudioManager, and Playing looks for a source on the manager that is playing a given
 * clip. The per-game helpers fill the starting-state descriptors and only then call Run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// SimpleSequence, SoundSequence, SumItems (behind the Sum15 and SwapSequence components) and PreHOB,
/// each built as a scene of real plane objects and played through its public action method.
/// </summary>
public class MinigameTests2 : SceneTest
{
    /// <summary>
    /// Holds every SignalEvent signal raised by the logic under test, in the order raised, for the
    /// whole test.
    /// </summary>
    private readonly List<string> _signals = new List<string>();

    /// <summary>
    /// True only when minigameEnded was signalled exactly once, so a game that ends twice also
    /// fails this check.
    /// </summary>
    private bool Ended { get { return _signals.Count(s => s == "minigameEnded") == 1; } }

    /// <summary>A textured plane object under parent, with the controller and material its visual needs.</summary>
    private static PlaneTextureObject Visual(string id, Transform parent, float x = 0f, float y = 0f)
    {
        PlaneTextureObject visual = Build<PlaneTextureObject>(id, parent);
        visual.LayerComponentCoord = new Vector2(x, y);
        GameObject look = new GameObject(id + "Look");
        look.transform.parent = visual.transform;
        look.AddComponent<PlaneTextureObjectControll>().renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        return visual;
    }

    /// <summary>Activates the scene, listens to the logic's signals and runs the first frame.</summary>
    private L Run<L>(BaseMinigameGameComponent game) where L : BaseMinigameComponentLogic
    {
        L logic = game.GetComponent<L>();
        // Subscribing before SetActive also catches signals raised during activation and the first
        // frame.
        logic.LogicEventRaised += e => { if (e is SignalEvent s) _signals.Add(s.Signal); };
        game.gameObject.SetActive(true);
        UnityHost.RunFrame();
        return logic;
    }

    private static AudioClip Sound(string id)
    {
        // Each clip lasts ten seconds, so a sound started earlier in a test still counts as
        // playing at a later check.
        AudioClip clip = new AudioClip(id, 10f);
        AudioManager.Instance.AudioItems.Add(new AudioItem { ID = id, Clip = clip });
        return clip;
    }

    private static bool Playing(AudioClip clip)
    {
        // A clip counts as playing if any AudioSource on the AudioManager object holds it and is
        // playing.
        return AudioManager.Instance.GetComponents<AudioSource>().Any(s => s.clip == clip && s.isPlaying);
    }

    /// <summary>Segments s0..s2 with buttons b0..b2 and controll objects c0..c2; b1 is first, then b2, then b0.</summary>
    private SimpleSequenceMinigameComponentLogic SimpleSequence(out PlaneTextureObject[] buttons, out PlaneTextureObject[] controlls, out PlaneTextureObject overload)
    {
        SimpleSequenceMinigameComponent game = Build<SimpleSequenceMinigameComponent>("sequence");
        SimpleSequenceMinigameComponentLogic logic = game.GetComponent<SimpleSequenceMinigameComponentLogic>();
        // order[i] is segment i's SequenceOrder: s1 gets 0, s2 gets 1 and s0 gets 2, which fixes
        // the pressing order.
        int[] order = { 2, 0, 1 };
        buttons = new PlaneTextureObject[3];
        controlls = new PlaneTextureObject[3];
        for (int i = 0; i < 3; i++)
        {
            buttons[i] = Visual("b" + i, game.transform);
            controlls[i] = Visual("c" + i, game.transform);
            logic.StartingState.Add(new SimpleSequenceMinigameDescriptor { ID = "s" + i, ButtonObject = buttons[i], ControllObject = controlls[i], SequenceOrder = order[i] });
        }
        // The sound IDs set here only play in tests that register them with Sound.
        overload = Visual("overload", game.transform);
        logic.OverloadPlaneObject = overload;
        logic.SwitchAudioItem = "switch";
        logic.OverLoadAudioItem = "overload";
        return Run<SimpleSequenceMinigameComponentLogic>(game);
    }

    [Fact]
    public void SimpleSequence_SegmentsSwitchedOnInOrder_EndTheGame()
    {
        AudioClip switchSound = Sound("switch");
        PlaneTextureObject[] b, c;
        PlaneTextureObject overload;
        SimpleSequenceMinigameComponentLogic logic = SimpleSequence(out b, out c, out overload);
        // Every button, every controll and the overload visual start fully transparent.
        Assert.All(b.Concat(c).Append(overload), v => Assert.Equal(0f, v.PlaneObjectAlpha));

        // An ID that matches no segment is ignored.
        logic.SequenceSegmentAction("nothing");
        logic.SequenceSegmentAction("b1");
        Assert.True(Playing(switchSound));
        // b0 is out of order, but presses during the fade are ignored rather than resetting.
        logic.SequenceSegmentAction("b0");
        // After eight frames b1 is midway through its fade. By frame 18 it and its controll are
        // fully shown, while b0 has stayed off.
        UnityHost.RunFrames(8);
        Assert.InRange(b[1].PlaneObjectAlpha, 0.3f, 0.7f);
        UnityHost.RunFrames(10);
        Assert.Equal(1f, b[1].PlaneObjectAlpha);
        Assert.Equal(1f, c[1].PlaneObjectAlpha);
        Assert.Equal(0f, b[0].PlaneObjectAlpha);

        logic.SequenceSegmentAction("b2");
        UnityHost.RunFrames(18);
        // b0 is pressed after b2's fade is over. The game does not end at the press, only once the
        // last fade completes 18 frames later.
        logic.SequenceSegmentAction("b0");
        Assert.False(Ended);
        UnityHost.RunFrames(18);
        Assert.All(b.Concat(c), v => Assert.Equal(1f, v.PlaneObjectAlpha));
        Assert.True(Ended);
        // The overload visual is never shown on a correct run.
        Assert.Equal(0f, overload.PlaneObjectAlpha);
    }

    [Fact]
    public void SimpleSequence_InstantSegments_EndTheGameOnTheLastPress()
    {
        SimpleSequenceMinigameComponentLogic logic = SimpleSequence(out PlaneTextureObject[] b, out _, out _);
        // With both animation durations at zero, each press takes effect at once, so the three
        // presses end the game without running a frame.
        logic.ButtonAnimationDuration = 0f;
        logic.ButtonControllAnimationDuration = 0f;
        foreach (string id in new[] { "b1", "b2", "b0" })
        {
            logic.SequenceSegmentAction(id);
        }
        Assert.All(b, v => Assert.Equal(1f, v.PlaneObjectAlpha));
        Assert.True(Ended);
    }

    [Fact]
    public void SimpleSequence_PressOutOfOrder_ResetsAllWithOverload()
    {
        AudioClip overloadSound = Sound("overload");
        PlaneTextureObject[] b, c;
        PlaneTextureObject overload;
        SimpleSequenceMinigameComponentLogic logic = SimpleSequence(out b, out c, out overload);
        logic.SequenceSegmentAction("b1");
        UnityHost.RunFrames(18);
        // A segment already on is ignored, not a wrong press.
        logic.SequenceSegmentAction("b1");
        Assert.False(Playing(overloadSound));
        // SequenceCounter counts the correct presses so far, and the repeated b1 leaves it at 1.
        Assert.Equal(1, logic.SequenceCounter);

        logic.SequenceSegmentAction("b0");
        // The wrong press plays the overload sound and clears every segment's ActiveValue at once,
        // before any frame runs.
        Assert.True(Playing(overloadSound));
        Assert.All(logic.CurrentState, d => Assert.False(d.ActiveValue));
        UnityHost.RunFrames(8);
        // Eight frames after the wrong press, the overload visual is nearly shown while b1 is
        // midway through fading out. After 18 frames every visual is transparent again.
        Assert.True(overload.PlaneObjectAlpha > 0.8f);
        Assert.InRange(b[1].PlaneObjectAlpha, 0.3f, 0.7f);
        UnityHost.RunFrames(10);
        Assert.All(b.Concat(c).Append(overload), v => Assert.Equal(0f, v.PlaneObjectAlpha));

        // The order starts again from its first segment.
        logic.SequenceSegmentAction("b2");
        UnityHost.RunFrames(18);
        // b2 is second in the order, so after the reset it counts as a wrong press and the counter
        // stays at 0.
        Assert.Equal(0, logic.SequenceCounter);
        foreach (string id in new[] { "b1", "b2", "b0" })
        {
            logic.SequenceSegmentAction(id);
            UnityHost.RunFrames(18);
        }
        Assert.True(Ended);
    }

    /// <summary>Bells A, B, C (each with its sound) rung in the order A, C, A, B; counts each bell's "bellAnim" signals.</summary>
    private SoundSequenceMinigameComponentLogic SoundSequence(Dictionary<string, int> bellSignals)
    {
        SoundSequenceMinigameComponent game = Build<SoundSequenceMinigameComponent>("bells");
        SoundSequenceMinigameComponentLogic logic = game.GetComponent<SoundSequenceMinigameComponentLogic>();
        logic.WrongMoveSoundItem = "wrong";
        foreach (string id in new[] { "A", "B", "C" })
        {
            PlaneTextureObject bell = Visual("bell" + id, game.transform);
            bellSignals[id] = 0;
            // Each bell's own logic is watched for bellAnim, so the counts show which bells a ring
            // or a reset animated.
            bell.ArchitectureComponentLogic.LogicEventRaised += e => { if (e is SignalEvent s && s.Signal == "bellAnim") bellSignals[id]++; };
            logic.BellObjects.Add(new SoundSequenceBellObjectDescriptor { ID = id, ButtonObject = bell, SounddItem = "ring" + id });
        }
        foreach (string id in new[] { "A", "C", "A", "B" })
        {
            // Each restriction object is named from the step count before it is added, which gives
            // restriction0 to restriction3.
            logic.StartingSequenceState.Add(new SoundSequenceItemDescriptor { IDOfBellObject = id, RestrictionObject = Visual("restriction" + logic.StartingSequenceState.Count, game.transform) });
        }
        return Run<SoundSequenceMinigameComponentLogic>(game);
    }

    [Fact]
    public void SoundSequence_BellsRungInOrder_EndTheGame()
    {
        AudioClip ringA = Sound("ringA"), ringC = Sound("ringC");
        // RD_SoundWave is registered so the test can see a correct ring play it.
        ParticleSystem wave = new GameObject("RD_SoundWave").AddComponent<ParticleSystem>();
        GlobalParticleManager.Instance.GlobalParticles.Add(wave);
        Dictionary<string, int> bellSignals = new Dictionary<string, int>();
        SoundSequenceMinigameComponentLogic logic = SoundSequence(bellSignals);
        // Every step's restriction object starts fully shown.
        Assert.All(logic.CurrentSequenceItems, i => Assert.Equal(1f, i.RestrictionObject.PlaneObjectAlpha));

        logic.SequenceSegmentAction("nothing");
        logic.SequenceSegmentAction("bellA");
        Assert.True(Playing(ringA));
        Assert.False(Playing(ringC));
        Assert.True(wave.isPlaying);
        // Ringing A plays only ringA and animates only bell A.
        Assert.Equal(new[] { 1, 0, 0 }, new[] { bellSignals["A"], bellSignals["B"], bellSignals["C"] });

        logic.SequenceSegmentAction("bellC");
        logic.SequenceSegmentAction("bellA");
        Assert.False(Ended);
        logic.SequenceSegmentAction("bellB");
        // ringC was started by the second ring, and its ten-second clip is still playing after the
        // game ends.
        Assert.True(Playing(ringC));
        Assert.True(Ended);
        // Once every step is active, further rings do nothing.
        logic.SequenceSegmentAction("bellC");
        Assert.True(logic.CurrentSequenceItems.All(i => i.ActiveValue));
        // The ring of C after the end adds no bellAnim, so C keeps the 1 from its correct ring and
        // A has 2 from its two correct rings.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { bellSignals["A"], bellSignals["B"], bellSignals["C"] });
    }

    [Fact]
    public void SoundSequence_WrongBell_RestartsAndSignalsEveryBell()
    {
        AudioClip wrong = Sound("wrong"), ringB = Sound("ringB");
        Dictionary<string, int> bellSignals = new Dictionary<string, int>();
        SoundSequenceMinigameComponentLogic logic = SoundSequence(bellSignals);
        logic.SequenceSegmentAction("bellA");
        logic.SequenceSegmentAction("bellC");

        // B is rung where the third step wants A. The wrong-move sound plays, ringB does not, and
        // every step goes inactive. Each bell gets one more bellAnim, taking A and C from 1 to 2
        // and B from 0 to 1.
        logic.SequenceSegmentAction("bellB");
        Assert.True(Playing(wrong));
        Assert.False(Playing(ringB));
        Assert.All(logic.CurrentSequenceItems, i => Assert.False(i.ActiveValue));
        Assert.Equal(new[] { 2, 1, 2 }, new[] { bellSignals["A"], bellSignals["B"], bellSignals["C"] });

        // The first step is wanted again: C is now wrong, A is right.
        logic.SequenceSegmentAction("bellC");
        Assert.All(logic.CurrentSequenceItems, i => Assert.False(i.ActiveValue));
        foreach (string id in new[] { "A", "C", "A", "B" })
        {
            logic.SequenceSegmentAction("bell" + id);
        }
        Assert.True(Ended);
    }

    /// <summary>Slots p0.. hold stones st0.. (values given) with moving parts m0..; sequences as (target, slot IDs).</summary>
    private SumItemsMinigameComponentLogic SumItems(BaseMinigameGameComponent game, int[] values, params (int target, string[] slots)[] sequences)
    {
        // Stone i and its moving part both start at (100 * i, 50), so swapped stones can be
        // checked by their coordinates.
        SumItemsMinigameComponentLogic logic = game.GetComponent<SumItemsMinigameComponentLogic>();
        for (int i = 0; i < values.Length; i++)
        {
            logic.StartingState.Add(new SumItemsMinigameSlotDescriptor
            {
                ID = "p" + i,
                Value = values[i],
                PlaneObject = Visual("st" + i, game.transform, 100 * i, 50),
                MovingPartObject = Visual("m" + i, game.transform, 100 * i, 50)
            });
        }
        for (int i = 0; i < sequences.Length; i++)
        {
            // Sequence i gets the indicator ind plus i, whose tint the tests read through
            // Indicator.
            logic.StartingStateSequences.Add(new SumItemsMinigameSumSequenceDescriptor
            {
                ID = "q" + i,
                ValueForFinish = sequences[i].target,
                SlotIDs = sequences[i].slots.ToList(),
                Indicator = Visual("ind" + i, game.transform)
            });
        }
        logic.Selector1Object = Visual("selector", game.transform);
        logic.MoveStoneSound = "move";
        return Run<SumItemsMinigameComponentLogic>(game);
    }

    private static Color Indicator(int index)
    {
        // Finds the indicator by its object name in the scene and reads its tint. In these tests
        // red means an unmet sum and green a met one.
        return GeneralCommands.Get_PlaneObjectVisual_FromScene("ind" + index).TintColor;
    }

    private static void Swap(SumItemsMinigameComponentLogic logic, string first, string second)
    {
        // The game with a zero second argument finishes the swap without frames. With 0.5 the move
        // is still running after 15 frames and done after 35, as the Sum15 test shows.
        logic.ObjectClickAction(first, 0.5f);
        logic.ObjectClickAction(second, 0.5f);
        UnityHost.RunFrames(35);
    }

    [Fact]
    public void Sum15_SwappingStonesUntilEverySumMatches_EndsTheGame()
    {
        AudioClip move = Sound("move");
        SumItemsMinigameComponentLogic logic = SumItems(Build<Sum15MinigameComponent>("sum15"), new[] { 1, 3, 2, 4 },
            (7, new[] { "p0", "p1" }), (3, new[] { "p2", "p3" }), (5, new[] { "p0", "p2" }));
        PlaneObjectVisual st0 = logic.CurrentState[0].PlaneObject, m0 = logic.CurrentState[0].MovingPartObject;
        PlaneObjectVisual st3 = logic.CurrentState[3].PlaneObject, m3 = logic.CurrentState[3].MovingPartObject;
        PlaneObjectVisual selector = logic.Selector1Object;
        // The starting sums are p0 + p1 = 4 against 7, p2 + p3 = 6 against 3, and p0 + p2 = 3
        // against 5, so all three indicators are red.
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Color.red, Indicator(i)));

        logic.ObjectClickAction("nothing", 0.5f);
        logic.ObjectClickAction("st0", 0.5f);
        // Clicking the same stone twice keeps it selected, as the fully shown selector after the
        // fade proves.
        logic.ObjectClickAction("st0", 0.5f);
        UnityHost.RunFrames(20);
        Assert.Equal(1f, selector.PlaneObjectAlpha);
        Assert.Equal(new Vector2(5, 30), selector.LayerComponentCoord);

        // Clicking a second stone starts the swap and plays its move sound.
        logic.ObjectClickAction("st3", 0.5f);
        Assert.True(Playing(move));
        UnityHost.RunFrames(15);
        // Midway the stones are hidden and their moving parts travel between the two places.
        Assert.Equal(0f, st0.PlaneObjectAlpha);
        Assert.Equal(1f, m0.PlaneObjectAlpha);
        // m0 travels from x 0 towards 300 and m3 from 300 towards 0, so midway both lie between
        // 100 and 200.
        Assert.InRange(m0.LayerComponentCoord.x, 100f, 200f);
        Assert.InRange(m3.LayerComponentCoord.x, 100f, 200f);
        // A click while the stones move is ignored.
        logic.ObjectClickAction("st1", 0.5f);
        UnityHost.RunFrames(20);
        // The stones end in each other's places and their values move with them, so p0 now holds 4
        // and p3 holds 1. That makes 4 + 3 = 7 and 2 + 1 = 3 green, while 4 + 2 = 6 against 5
        // stays red. The selection resets to -1 and the selector hides.
        Assert.Equal(new Vector2(300, 50), st0.LayerComponentCoord);
        Assert.Equal(new Vector2(0, 50), st3.LayerComponentCoord);
        Assert.Equal(0f, selector.PlaneObjectAlpha);
        Assert.Equal(new[] { 1f, 0f, 1f, 0f }, new[] { st0.PlaneObjectAlpha, m0.PlaneObjectAlpha, st3.PlaneObjectAlpha, m3.PlaneObjectAlpha });
        Assert.Equal(new[] { Color.green, Color.green, Color.red }, new[] { Indicator(0), Indicator(1), Indicator(2) });
        Assert.Equal(-1, logic.FirstIndexSelected);
        Assert.False(Ended);

        // st0 now lies in p3, so this swaps p2 and p3: p2 becomes 1 and p3 becomes 2. The sums are
        // then 7, 3 and 4 + 1 = 5, and all of them match.
        Swap(logic, "st2", "st0");
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Color.green, Indicator(i)));
        Assert.True(Ended);
    }

    [Fact]
    public void SwapSequence_SumRule_ExactTargetUnknownSlotsAddNothingAndAllMustMatch()
    {
        SumItemsMinigameComponentLogic logic = SumItems(Build<SwapSequenceMinigameComponent>("swap"), new[] { 1, 3, 2 },
            (2, new[] { "p0", "ghost" }), (4, new[] { "p1", "p2" }), (3, new[] { "p2" }));
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Color.red, Indicator(i)));

        // p1 and p2 swap values: p0 + ghost = 1 is under, p1 + p2 = 5 over; only p2 = 3 matches.
        Swap(logic, "st1", "st2");
        Assert.Equal(new[] { Color.red, Color.red, Color.green }, new[] { Indicator(0), Indicator(1), Indicator(2) });
        Assert.False(Ended);

        // st2 now lies in p1: p0 = 2 (ghost adds 0), p1 + p2 = 1 + 3, p2 = 3.
        Swap(logic, "st0", "st2");
        // CurrentState lists values by slot, not by stone.
        Assert.Equal(new[] { 2, 1, 3 }, logic.CurrentState.Select(s => s.Value).ToArray());
        Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Color.green, Indicator(i)));
        Assert.True(Ended);
    }

    [Fact]
    public void SumItems_InstantWinningSwap_EndsTheGameAtOnce()
    {
        // The only sequence wants p0 to be 1. Swapping the values 2 and 1 with a zero duration
        // meets it and ends the game before any frame runs.
        SumItemsMinigameComponentLogic logic = SumItems(Build<SwapSequenceMinigameComponent>("swap"), new[] { 2, 1 }, (1, new[] { "p0" }));
        logic.ObjectClickAction("st0", 0f);
        logic.ObjectClickAction("st1", 0f);
        Assert.Equal(Color.green, Indicator(0));
        Assert.True(Ended);
    }

    [Fact]
    public void PreHOB_CollectingEveryItem_EndsTheGame()
    {
        PreHOBComponent game = Build<PreHOBComponent>("prehob");
        PreHOBComponentLogic logic = game.GetComponent<PreHOBComponentLogic>();
        PlaneTextureObject[] items = { Visual("key", game.transform), Visual("coin", game.transform) };
        logic.ItemObjects.AddRange(items);
        Run<PreHOBComponentLogic>(game);
        // Both items start Placed.
        Assert.All(logic.ItemStates, s => Assert.Equal(PreHOBObjectStateEnum.Placed, s));

        logic.ObjectAction("nothing", PreHOBObjectActionEnum.CollectItem);
        // An unknown ID changes nothing, and neither does placing an item that is already placed.
        logic.ObjectAction("key", PreHOBObjectActionEnum.PlaceItem);
        Assert.All(logic.ItemStates, s => Assert.Equal(PreHOBObjectStateEnum.Placed, s));

        logic.ObjectAction("key", PreHOBObjectActionEnum.CollectItem);
        // Collecting key twice leaves only key Collected. The collected item is hidden with its
        // renderer off, while coin still shows.
        logic.ObjectAction("key", PreHOBObjectActionEnum.CollectItem);
        Assert.Equal(new[] { PreHOBObjectStateEnum.Collected, PreHOBObjectStateEnum.Placed }, logic.ItemStates);
        Assert.True(items[0].PlaneObjectHidden);
        Assert.False(items[0].ObjectControll.renderer.enabled);
        Assert.True(items[1].ObjectControll.renderer.enabled);
        Assert.False(Ended);

        logic.ObjectAction("coin", PreHOBObjectActionEnum.CollectItem);
        Assert.False(items[1].ObjectControll.renderer.enabled);
        // Collecting the last item ends the game.
        Assert.True(Ended);

        // Starting a new game turns every item's renderer back on.
        logic.StartNewMinigameGame();
        Assert.All(items, i => Assert.True(i.ObjectControll.renderer.enabled));
    }
}
