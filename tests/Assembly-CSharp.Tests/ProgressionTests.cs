/*
 * Tests that a ProgressionGamePart with save-and-load enabled restores changed scene, condition
 * and state graphs in a later scene, and falls back to initial states otherwise. NewScene builds
 * the part with two graphs of each kind, preset to stale n3/c3/s3 values so that a reset can be
 * told apart from untouched assets, then activates it and runs one frame. Describe turns the six
 * graph states into one comparable string. Each test rebuilds scenes through NewScene so that
 * loading happens as it would on a fresh scene load, and checks the result with Describe.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProgressionTests : SceneTest
{
    private const string PartID = "progress";

    // Initial states: scene graphs at n0, no conditions, scene state graph at s0; the other state
    // graph has no InitState, so it keeps the asset's stale s3.
    private const string Initial = "n0 n0 | , | s0 s3";

    /// <summary>
    /// A new scene as the engine loads one: fresh graph assets in stale states (n3, c3, s3), two of
    /// each kind, in a ProgressionGamePart with PerformSaveAndLoad, activated and started.
    /// </summary>
    private static ProgressionGamePartLogic NewScene()
    {
        ProgressionGamePart part = Build<ProgressionGamePart>(PartID);
        part.PerformSaveAndLoad = true;
        ProgressionGamePartLogic logic = (ProgressionGamePartLogic)part.ArchitectureComponentLogic;
        // Two graphs of each kind give six saved values, one per graph, which the bad-data cases
        // below rely on.
        for (int i = 0; i < 2; i++)
        {
            SceneDefinitionGraph scenes = ScriptableObject.CreateInstance<SceneDefinitionGraph>();
            ConditionGraph conditions = ScriptableObject.CreateInstance<ConditionGraph>();
            StateGraph states = ScriptableObject.CreateInstance<StateGraph>();
            for (int n = 0; n < 4; n++)
            {
                SceneDefinitionGraphNode node = ScriptableObject.CreateInstance<SceneDefinitionGraphNode>();
                node.SceneID = "n" + n;
                scenes.NodesList.Add(node);
                conditions.Conditions.Add("c" + n);
                states.States.Add("s" + n);
            }
            scenes.InitialSceneDefinitionNode = scenes.NodesList[0];
            // Stale current values that the logic must overwrite; seeing n0, no conditions and s0
            // afterwards shows it did.
            scenes.CurrentSceneDefinitionNode = scenes.NodesList[3];
            conditions.FulfilledConditions.Add("c3");
            states.CurrentState = "s3";
            logic.SceneDefinitionGraphs.Add(scenes);
            logic.ConditionGraphs.Add(conditions);
            if (i == 0)
            {
                states.InitState = "s0";
                logic.SceneStateGraphs.Add(states);
            }
            else
            {
                logic.OtherStateGraphs.Add(states);
            }
        }
        part.gameObject.SetActive(true);
        // One frame lets the activated part run its start-up before the graphs are read.
        UnityHost.RunFrame();
        return logic;
    }

    private static string Describe(ProgressionGamePartLogic logic)
    {
        // Format: two scene IDs, then each condition graph's fulfilled list joined by "+", then
        // the scene and other state graph states.
        return logic.SceneDefinitionGraphs[0].CurrentSceneDefinitionNode.SceneID + " "
            + logic.SceneDefinitionGraphs[1].CurrentSceneDefinitionNode.SceneID + " | "
            + string.Join("+", logic.ConditionGraphs[0].FulfilledConditions) + ","
            + string.Join("+", logic.ConditionGraphs[1].FulfilledConditions) + " | "
            + logic.SceneStateGraphs[0].CurrentState + " " + logic.OtherStateGraphs[0].CurrentState;
    }

    [Fact]
    public void ChangedGraphsAreRestoredInANewSceneOfTheSameProfile()
    {
        ProgressionGamePartLogic logic = NewScene();
        for (int i = 0; i < 2; i++)
        {
            // i=0 picks NodesList[1] (n1) and i=1 picks NodesList[2] (n2), so each graph gets a
            // distinct non-initial node.
            logic.SceneDefinitionGraphs[i].CurrentSceneDefinitionNode = logic.SceneDefinitionGraphs[i].NodesList[1 + i];
            // The lists start empty after the fresh scene's reset, so they become c0+c2 and c1+c2
            // without the stale c3.
            logic.ConditionGraphs[i].FulfilledConditions.AddRange(new[] { "c" + i, "c2" });
        }
        logic.SceneStateGraphs[0].CurrentState = "s1";
        logic.OtherStateGraphs[0].CurrentState = "s2";
        logic.GetComponent<ProgressionGamePart>().ClearVisualisation();

        const string Changed = "n1 n2 | c0+c2,c1+c2 | s1 s2";
        logic = NewScene();
        Assert.Equal(Changed, Describe(logic));

        // Another profile has no saved data for the part; switching back finds it again.
        logic.GetComponent<ProgressionGamePart>().ClearVisualisation();
        ProfileData profile = MonoSingleton<ProfileManager>.Instance.ActiveProfile;
        string ownFolder = profile.FolderName;
        // A different folder name makes the profile point somewhere with no saved file for PartID.
        profile.FolderName = ownFolder + "-other";
        logic = NewScene();
        Assert.Equal(Initial, Describe(logic));
        // Destroyed while the other folder is still active, before the own folder name is put
        // back.
        Object.Destroy(logic.gameObject);
        profile.FolderName = ownFolder;
        Assert.Equal(Changed, Describe(NewScene()));
    }

    [Fact]
    public void NoDataOrDataThatDoesNotFitGivesTheInitialStates()
    {
        ProgressionGamePartLogic fresh = NewScene();
        Assert.Equal(Initial, Describe(fresh));
        Object.Destroy(fresh.gameObject);
        // Each entry breaks one rule; a well-formed set holds six strings, and a condition entry
        // may list several names separated by commas.
        string[][] badData =
        {
            new[] { "n1", "n2", "c1", "c1", "s1" },              // too few strings
            new[] { "n1", "n9", "c1", "c1", "s1", "s2" },        // unknown scene node
            new[] { "n1", "n2", "c1", "c1,x", "s1", "s2" },      // unknown condition
            new[] { "n1", "n2", "c1", "c1", "s1", "open" },      // unknown state
        };
        foreach (string[] data in badData)
        {
            // Overwrites the part's saved data with the bad set before the next scene loads it.
            MonoSingleton<ProfileManager>.Instance.SaveObjectData(PartID, data);
            ProgressionGamePartLogic logic = NewScene();
            Assert.Equal(Initial, Describe(logic));
            Object.Destroy(logic.gameObject);
        }

        // A saved file that is not readable at all.
        foreach (string file in Directory.GetFiles(DataFolder, PartID + ".*", SearchOption.AllDirectories))
        {
            // Corrupts every saved file for the part in any subfolder, so reading fails instead of
            // finding wrong values.
            File.WriteAllText(file, "garbage <<<");
        }
        Assert.Equal(Initial, Describe(NewScene()));
    }
}
