/*
 * Periodically highlights hint objects in the current scene. Each iteration of a configurable
 * length, it finds the descriptor for the source graph's current scene node. It then gathers that
 * descriptor's plane objects that are currently shown and enabled, trims them at random to a
 * maximum, and plays a named global particle on each. Update drives the timer and IterationEnds
 * does the work. UpdateDescriptorsFromSource, ClearNulls and RemoveDescriptorAtIndex keep the
 * descriptor list matched to the graph's nodes. Start switches the feature off for Expert
 * profiles, and the PlaneObjectList buffer is rebuilt on every iteration.
 */
using UnityEngine;
using System.Collections.Generic;
using RandomGenerators;

public class InternalHintsManager : MonoSingleton<InternalHintsManager>
{
    [SerializeField]
    private SceneDefinitionGraph _sourceGraph;
    /// <summary>
    /// Seconds accumulated since the last iteration ended; reset to zero once it reaches
    /// IterationDuration.
    /// </summary>
    private float _timeElapsed;

    /// <summary>
    /// indicate that the iternal hint must be showned
    /// </summary>
    [SerializeField]
    private bool _internalHintsActive = true;

    [SerializeField]
    private float _iterationDuration = 10f;

    [SerializeField]
    private string _internalHintGlobalParticleName = "glint";
    [SerializeField]
    private int _showMaxParticlesInOneIteration = 3;

    [SerializeField]
    private List<InternalHintDescriptor> _internalHintsDescriptors = new List<InternalHintDescriptor>();

    /// <summary>
    /// Scratch list reused by IterationEnds; it is cleared and refilled on each iteration, so its
    /// contents only mean something during that call.
    /// </summary>
    private List<PlaneObject> _planeObjectList = new List<PlaneObject> ();

    public bool InternalHintsActive
    {
        get { return _internalHintsActive; }
        set { _internalHintsActive = value; }
    }

    public float IterationDuration
    {
        get { return _iterationDuration; }
        // Values below one second become one second through this setter; a value set on the
        // serialized field in the inspector does not pass through this clamp.
        set { _iterationDuration = Mathf.Max(1f, value); }
    }

    public string InternalHintGlobalParticleName
    {
        get { return _internalHintGlobalParticleName; }
        set 
        {
            // A null assignment is ignored and the previous particle name kept; an empty string is
            // accepted.
            if (value == null)
            {
                return; 
            }

            _internalHintGlobalParticleName = value; 
        }
    }

    public int ShowMaxParticlesInOneIteration
    {
        get { return _showMaxParticlesInOneIteration; }
        // Zero or negative values become 1 through this setter.
        set { _showMaxParticlesInOneIteration = Mathf.Max(1, value); }
    }

    public SceneDefinitionGraph SourceGraph
    {
        get { return _sourceGraph; }
        set { _sourceGraph = value; }
    }

    public List<InternalHintDescriptor> InternalHintsDescriptors
    {
        get 
        {
            // Recreated on demand, so callers never receive a null list even if the serialized
            // field or the setter left it null.
            if (_internalHintsDescriptors == null)
            {
                _internalHintsDescriptors = new List<InternalHintDescriptor>();
            }
            return _internalHintsDescriptors; 
        }
        set { _internalHintsDescriptors = value; }
    }

    public float TimeElapsed
    {
        get { return _timeElapsed; }
        set { _timeElapsed = Mathf.Max(0f,value); }
    }

    private List<PlaneObject> PlaneObjectList
    {
        get 
        {
            if (_planeObjectList == null)
            {
                _planeObjectList = new List<PlaneObject>();
            }
            return _planeObjectList; 
        }
        set { _planeObjectList = value; }
    }
    
    public override void Update()
    {
        if (!InternalHintsActive)
        {
            return;
        }

        // Time accumulates only while hints are active, so deactivating pauses the countdown
        // rather than resetting it. Example: with a 10 s duration at 60 fps, about 600 frames pass
        // before IterationEnds runs; any overshoot past 10 s is dropped by the reset to zero.
        TimeElapsed += Time.deltaTime;
        if (TimeElapsed >= IterationDuration)
        {
            TimeElapsed = 0f;
            IterationEnds();
        }
    }

    public override void Start()
    {
        // Expert players get no internal hints; every other difficulty turns them on, overriding
        // the serialized default.
        if (MonoSingleton<ProfileManager>.Instance.ActiveProfile.PlayerDifficulty == ProfileDifficultyEnum.Expert)
        {
            InternalHintsActive = false;
        }
        else
        {
            InternalHintsActive = true;
        }
    }

    /// <summary>
    /// Iteration is consiered like an one update loop. After duration (this.IterationDuration) and reseting
    /// of this package, iteration ends and the last job can be donne.
    /// </summary>
    private void IterationEnds()
    {
        if (SourceGraph == null)
        {
            return;
        }

        // Only the descriptor matching the graph's current scene node is used. A missing graph, no
        // matching descriptor or an empty object list ends the iteration with no particles.
        InternalHintDescriptor currentInternalHintDesc = FindInternalHintDescByGraphNode(SourceGraph.CurrentSceneDefinitionNode);

        if (currentInternalHintDesc == null)
        {
            return;
        }

        if (currentInternalHintDesc.PlaneObjectsList.Count == 0)
        {
            return;
        }

        PlaneObjectList.Clear();

        PlaneObject sceneObject = null;
        foreach (var candidate in currentInternalHintDesc.PlaneObjectsList)
        {
            if (candidate == null)
            {
                continue;
            }

            // Each candidate is resolved by its ArchitectureComponentID into the live scene
            // object. Unresolved candidates are skipped, as are objects that are hidden, disabled,
            // or on a disabled or invisible layer.
            if (ComponentManager.RetrievePlaneObject(candidate.ArchitectureComponentID, out sceneObject))
            {
                if (sceneObject.PlaneObjectHidden || 
                    !sceneObject.PlaneObjectEnabled 
                    || !sceneObject.LayerEnabled || 
                    !sceneObject.LayerVisible)
                {
                    continue;
                }

                PlaneObjectList.Add(sceneObject);
            }
        }


        // Removes random entries until the cap is met, so which objects glint can differ between
        // iterations. Example: 5 eligible objects with a cap of 3 gives two removals, leaving 3 in
        // their original relative order.
        while (PlaneObjectList.Count > ShowMaxParticlesInOneIteration)
        {
            PlaneObjectList.RemoveAt(MultipurposeRandomGenerator.Next(0, PlaneObjectList.Count));
        }

        foreach (var target in PlaneObjectList)
        {
            // With a customised box collider, the particle is placed at the transform position
            // shifted by the collider offset rather than at the object's origin.
            if (target.CustomizedBoxCollider)
            {
                Vector3 colliderCenterPoint = target.transform.position + (Vector3)target.CustomBoxColliderOffset;

                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(InternalHintGlobalParticleName, colliderCenterPoint);
            }
            else
            {
                MonoSingleton<GlobalParticleManager>.Instance.ShowGlobalParticle(InternalHintGlobalParticleName, target.transform.position);
            }
        }
    }

    public void UpdateDescriptorsFromSource()
    {
        if (SourceGraph == null)
        {
            return;
        }

        // Null descriptors must go first, because the next loop reads SceneDefGraphNode on every
        // entry.
        ClearNulls();

        for (int i = 0; i < InternalHintsDescriptors.Count;i++)
        {
            if (!ContainsInSourceNode(InternalHintsDescriptors[i].SceneDefGraphNode))
            {
                // Drops descriptors whose node is null or no longer in the graph; stepping i back
                // re-checks the element that shifted into this slot. Example: in [A, B, C] with B
                // stale, B is removed at i=1, i drops to 0 and returns to 1, and C is checked.
                InternalHintsDescriptors.RemoveAt(i);
                i--;
            }
        }


        foreach (var basicDefGraphNode in SourceGraph.NodesList)
        {
            SceneDefinitionGraphNode castedNode = basicDefGraphNode as SceneDefinitionGraphNode;

            if (castedNode == null)
            {
                continue;
            }
        
            // Each scene node in the graph without a descriptor gets a new one built from that
            // node. Nodes of other types are ignored, and existing descriptors keep their plane
            // object lists.
            if (FindInternalHintDescByGraphNode(castedNode) == null)
            {
                InternalHintsDescriptors.Add(new InternalHintDescriptor(castedNode));
            }
        }            
    }

    private InternalHintDescriptor FindInternalHintDescByGraphNode(SceneDefinitionGraphNode graphNode)
    {
        // Linear scan that returns the first descriptor whose node compares equal to the argument,
        // or null when none does.
        foreach (var descritpor in InternalHintsDescriptors)
        {
            if (descritpor.SceneDefGraphNode == graphNode)
            {
                return descritpor;
            }
        }

        return null;
    }

    private bool ContainsInSourceNode(SceneDefinitionGraphNode sceneNode)
    {
        if (sceneNode == null)
        {
            return false;
        }

        if (SourceGraph == null)
        {
            return false;
        }

        // Entries in the graph's list that are not SceneDefinitionGraphNode instances never match.
        foreach (var basicDefGraphNode in SourceGraph.NodesList)
        {
            SceneDefinitionGraphNode castedNode = basicDefGraphNode as SceneDefinitionGraphNode;

            if (castedNode == null)
            {
                continue;
            }

            if (castedNode == sceneNode)
            {
                return true;
            }
        }

        return false;
    }

    public void RemoveDescriptorAtIndex(int index)
    {
        // Out-of-range indices are ignored silently instead of throwing.
        if (index < 0)
        {
            return;
        }

        if (index >= InternalHintsDescriptors.Count)
        {
            return;
        }

        InternalHintsDescriptors.RemoveAt(index);
    }

    public void ClearNulls()
    {
        // Removes null descriptors and, inside each remaining descriptor, null plane object
        // entries. Each removal steps its index back so the element that moved into that slot is
        // not skipped.
        for(int i = 0; i < InternalHintsDescriptors.Count;i++)
        {
            if (InternalHintsDescriptors[i] == null)
            {
                InternalHintsDescriptors.RemoveAt(i);
                i--;
                continue;
            }

            for(int u = 0; u < InternalHintsDescriptors[i].PlaneObjectsList.Count; u++)
            {
                if (InternalHintsDescriptors[i].PlaneObjectsList[u] == null)
                {
                    InternalHintsDescriptors[i].PlaneObjectsList.RemoveAt(u);
                    u--;
                }
            }
        }

    }

    public void WriteNamesOfDescriptors()
    {
        string log = string.Empty;
        // Builds one message with a line per non-null descriptor, holding its list index, node
        // name and scene ID, and then logs it in a single call.
        for(int i = 0; i < InternalHintsDescriptors.Count; i++)
        {
            if (InternalHintsDescriptors[i] != null)
            {
                log += "IX:" + i + " " + InternalHintsDescriptors[i].SceneDefGraphNode.name + " " + InternalHintsDescriptors[i].SceneDefGraphNode.SceneID +
                    "\n";
            }
        }

        Debug.Log(log);
    }
}
