using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Padlock, PickLock and Pipes played through their components' logic, as logic orders call them.
/// </summary>
public class MinigameTests1 : SceneTest
{
    private const string Ended = "minigameEnded";
    private readonly List<string> _signals = new List<string>();

    /// <summary>
    /// An inactive minigame component holding texture planes "p0".."p(n-1)", each with a controller
    /// child whose renderer has a material; the logic's signals are collected.
    /// </summary>
    private TLogic BuildGame<TGame, TLogic>(int count, out PlaneTextureObject[] planes)
        where TGame : BaseMinigameGameComponent where TLogic : BaseMinigameComponentLogic
    {
        TGame game = Build<TGame>("game");
        planes = new PlaneTextureObject[count];
        for (int i = 0; i < count; i++)
        {
            planes[i] = Build<PlaneTextureObject>("p" + i, game.transform);
            GameObject view = new GameObject("view");
            view.transform.parent = planes[i].transform;
            view.AddComponent<PlaneTextureObjectControll>().renderer.sharedMaterial = new Material(Shader.Find("Diffuse"));
        }
        TLogic logic = game.GetComponent<TLogic>();
        logic.LogicEventRaised += e => { if (e is SignalEvent) _signals.Add(((SignalEvent)e).Signal); };
        return logic;
    }

    private static void Activate(Component game)
    {
        game.gameObject.SetActive(true);
        UnityHost.RunFrame();
    }

    /// <summary>
    /// Items 0..47 sit in their own slots; the ending state is the given identities by slot.
    /// </summary>
    private PadlockComponentLogic BuildPadlock(out PlaneTextureObject[] planes, int[] ending)
    {
        PadlockComponentLogic logic = BuildGame<PadlockGameComponent, PadlockComponentLogic>(48, out planes);
        for (int i = 0; i < 48; i++)
        {
            logic.StartingState.Add(new PadlockItemDescriptor { identity = i, associatedPlaneObject = planes[i] });
            logic.EndingState.Add(new PadlockItemDescriptor { identity = ending[i] });
        }
        Activate(logic);
        return logic;
    }

    private static int[] Identities(PadlockComponentLogic logic)
    {
        return logic.CurrentState.Select(d => d.identity).ToArray();
    }

    [Fact]
    public void PadlockOpensWhenItsColumnsMatchTheEndingState()
    {
        // Column 5 needs two turns (A,B,C -> B,C,A), column 12 one (A,B,C -> C,A,B).
        int[] ending = Enumerable.Range(0, 48).ToArray();
        ending[5] = 21; ending[21] = 37; ending[37] = 5;
        ending[12] = 44; ending[28] = 12; ending[44] = 28;
        PadlockComponentLogic logic = BuildPadlock(out _, ending);

        logic.ItemClickByIndex(5, 0.5f);
        UnityHost.RunFrame();
        logic.ItemClickByIndex(12, 0.5f); // while column 5 still turns: ignored
        UnityHost.RunFrames(40);
        Assert.Equal(new[] { 12, 28, 44 }, new[] { Identities(logic)[12], Identities(logic)[28], Identities(logic)[44] });
        logic.ItemClickByIndex(12, 0.5f);
        UnityHost.RunFrames(40);
        logic.ItemClickByIndex(5, 0.5f);
        UnityHost.RunFrame();
        Assert.Empty(_signals); // not before the last turn has finished

        UnityHost.RunFrames(40);
        Assert.Equal(ending, Identities(logic));
        Assert.Equal(new[] { "padlockMinigameEnded" }, _signals); // its own signal, not the base's
        Assert.True(logic.MinigameFinished);
    }

    [Fact]
    public void PadlockClickTurnsOneColumnDownAndCrossFadesItsTopAndBottom()
    {
        PadlockComponentLogic logic = BuildPadlock(out PlaneTextureObject[] planes, Enumerable.Range(100, 48).ToArray());
        logic.StartingState[2].associatedPlaneObject = Build<PlaneTextureObject>("p2"); // a prefab: only its ID counts
        logic.StartNewMinigameGame();
        int[] expected = Enumerable.Range(0, 48).ToArray();
        expected[2] = 34; expected[18] = 2; expected[34] = 18;

        logic.ItemClickByIndex(2, 1f);
        Assert.Equal(expected, Identities(logic));
        UnityHost.RunFrames(2, 0.25f);
        Assert.True(logic.ItemsAreMoving);
        Assert.Equal(0.5f, planes[2].PlaneObjectAlpha, 3);
        Assert.Equal(0.5f, planes[34].PlaneObjectAlpha, 3);
        Assert.Equal(0.5f, planes[2].GetComponentInChildren<Renderer>().material.color.a, 3);
        UnityHost.RunFrames(2, 0.25f);
        Assert.False(logic.ItemsAreMoving);
        Assert.Equal(0f, planes[2].PlaneObjectAlpha);
        Assert.Equal(1f, planes[34].PlaneObjectAlpha);
        Assert.Equal(1f, planes[18].PlaneObjectAlpha);

        // An instant turn fades the scene instances at once (item 2's own is found by its ID) and
        // leaves the next click free; three turns bring the column back.
        logic.ItemClickByIndex(2, 0f);
        Assert.False(logic.ItemsAreMoving);
        Assert.Equal(0f, planes[34].PlaneObjectAlpha);
        Assert.Equal(1f, planes[18].PlaneObjectAlpha);
        logic.ItemClickByIndex(2, 0f);
        Assert.Equal(0f, planes[18].PlaneObjectAlpha);
        Assert.Equal(1f, planes[2].PlaneObjectAlpha);
        Assert.Equal(Enumerable.Range(0, 48).ToArray(), Identities(logic));
        Assert.Empty(_signals);
    }

    [Fact]
    public void PickLockOpensWhenEveryPinIsLiftedToItsUpperMark()
    {
        PickLockComponentLogic logic = BuildGame<PickLockGameComponent, PickLockComponentLogic>(2, out PlaneTextureObject[] planes);
        logic.SignalWhenCylinderClick = "pin";
        float[] start = { 40f, 30f };
        for (int i = 0; i < 2; i++)
        {
            planes[i].LayerComponentCoord = new Vector2(10f * i, start[i]);
            logic.PickLockDescriptors.Add(new PickLockDescriptor { cylinderObject = planes[i], itemID = "pin" + i, fallSpeed = 6f, downCoors = new Vector2(0f, 40f), upCoords = new Vector2(0f, 5f) });
        }
        // A pin whose cylinder is not in the scene is left out.
        logic.PickLockDescriptors.Add(new PickLockDescriptor { cylinderObject = Build<PlaneTextureObject>("ghost"), itemID = "ghost" });
        Activate(logic);
        Assert.Equal(2, logic.PickLockCurrentDescriptors.Count);

        // Pin 0 rests on its lower mark, pin 1 falls toward it.
        Assert.Equal(40f, planes[0].LayerComponentCoord.y);
        Assert.Equal(30.1f, planes[1].LayerComponentCoord.y, 3);

        logic.CylinderClick("nothing"); // unknown ID: ignored
        Assert.Empty(_signals);
        int clicks = 0;
        for (int i = 0; i < 2; i++)
        {
            while (!logic.PickLockCurrentDescriptors[i].cylinderDone)
            {
                float before = planes[i].LayerComponentCoord.y;
                logic.CylinderClick("p" + i);
                clicks++;
                Assert.InRange(before - planes[i].LayerComponentCoord.y, 10f, 20f);
                UnityHost.RunFrame();
                Assert.True(clicks < 10);
            }
            Assert.True(planes[i].LayerComponentCoord.y <= 5f);
            Assert.Equal(i == 1, _signals.Contains(Ended));
        }
        float done = planes[0].LayerComponentCoord.y;
        logic.CylinderClick("p0"); // a done pin neither moves nor signals
        UnityHost.RunFrames(10);

        Assert.Equal(done, planes[0].LayerComponentCoord.y);
        Assert.Equal(Enumerable.Repeat("pin", clicks).Concat(new[] { Ended }), _signals);
    }

    /// <summary>
    /// Pipes p0..p2: p0 straight, ending on 270; p1 bent, ending on 180; p2 not checked.
    /// </summary>
    private PipesMinigameComponentLogic BuildPipes(out PlaneTextureObject[] planes)
    {
        PipesMinigameComponentLogic logic = BuildGame<PipesMinigameComponent, PipesMinigameComponentLogic>(3, out planes);
        logic.RotationValue = 90f;
        logic.StartingState.Add(new PipesMinigameDescriptor { ID = "a", VisualObject = planes[0], CheckFinalRotation = true, FinalRotation = 270f, IsStraightPipe = true });
        logic.StartingState.Add(new PipesMinigameDescriptor { ID = "b", VisualObject = planes[1], CheckFinalRotation = true, FinalRotation = 180f });
        logic.StartingState.Add(new PipesMinigameDescriptor { ID = "c", VisualObject = planes[2] });
        Activate(logic);
        return logic;
    }

    [Fact]
    public void PipesEndWhenEveryCheckedPipeIsTurnedRight()
    {
        PipesMinigameComponentLogic logic = BuildPipes(out PlaneTextureObject[] planes);

        logic.ObjectClickAction("p1", 0.5f);
        UnityHost.RunFrames(15);
        Assert.Equal(45f, planes[1].LayeComponentRotation, 1);
        logic.ObjectClickAction("p0", 0.5f); // while p1 still turns: ignored
        UnityHost.RunFrames(20);
        Assert.Equal(0f, planes[0].LayeComponentRotation);
        logic.ObjectClickAction("p0", 0.5f); // 90 is the straight pipe's 270 turned half round
        UnityHost.RunFrames(35);
        Assert.Empty(_signals);

        logic.ObjectClickAction("p1", 0.5f);
        UnityHost.RunFrames(35);
        Assert.Equal(new[] { 90f, 180f, 0f }, planes.Select(p => p.LayeComponentRotation));
        Assert.Equal(new[] { Ended }, _signals);
    }

    [Fact]
    public void PipesStraightPipeAlsoCountsHalfATurnOffButABentOneDoesNot()
    {
        PipesMinigameComponentLogic logic = BuildPipes(out PlaneTextureObject[] planes);
        planes[1].LayeComponentRotation = 180f;
        planes[2].LayeComponentRotation = 45f;

        // Target 270: turned 90 is half a turn under; target 90: turned 270 is half a turn over.
        float[] final = { 270f, 270f, 270f, 90f, 90f, 90f };
        float[] turned = { 270f, 90f, 180f, 270f, 90f, 0f };
        bool[] counts = { true, true, false, true, true, false };
        for (int i = 0; i < turned.Length; i++)
        {
            logic.CurrentState[0].FinalRotation = final[i];
            planes[0].LayeComponentRotation = turned[i];
            Assert.Equal(counts[i], logic.EndingCondition());
        }

        // The same half turn off does not count for the bent pipe.
        planes[1].LayeComponentRotation = 0f;
        Assert.False(logic.EndingCondition());

        // Turns wrap at a full circle: four quarter turns bring a pipe back to 0, not 360.
        for (int i = 0; i < 4; i++)
        {
            logic.ObjectClickAction("p1", 0f);
        }
        Assert.Equal(0f, planes[1].LayeComponentRotation);
    }
}
