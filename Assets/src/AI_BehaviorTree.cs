#if UNITY_EDITOR
using ExtendedFolderStructure.Icon;
#endif
using FluentBehaviourTree;
using UnityEngine;

[RequireComponent(typeof(GameUnit))]
public class AI_BehaviorTree : CachedMonoBehaviour
{

    private const string NODE_NAME = "AI_BehaviorTree.";
    private const string BEHAVIOR_SELECTOR = "AI_BehaviorTree.BEHAVIOR_SELECTOR";

    public float tickRate = 0.1f;
    public bool rebuildTreeOnEnable;

    public bool behaviourTreeEnabled { get; set; }
    public GameUnit unit { get; private set; }
    public BehaviourTreeNode tree { get; private set; }
    protected TimeData time { get { return new TimeData(tickRate); } }

    protected float nextTick;

    protected virtual void OnEnable()
    {
        unit = GetComponent<GameUnit>();

        // Rebuild the tree if we want to do it on every enable, or if there is no tree
        if (rebuildTreeOnEnable || tree == null)
        {
            // If the unit is initialized, build the behavior tree
            if (unit.isInitialized)
            {
                BuildBehaviorTree(unit);
            }
            else
            {
                // If the unit is not yet initialized, subscribe to the event and build the tree we receive it
                unit.OnGameUnitInitialized.AddListener(BuildBehaviorTree);
            }
        }
    }

    protected virtual void BuildBehaviorTree(GameUnit initializedUnit)
    {
        var components = GetComponents<AI_BehaviorBase>();
        var behaviors = components.ToPooledList();

        // Sort the behaviors with higher priority first
        behaviors.Sort((x, y) => y.priority.CompareTo(x.priority));
        var builder = new BehaviourTreeBuilder();
        builder.Selector(BEHAVIOR_SELECTOR);
        
        for (int i = 0; i < behaviors.Count; ++i)
        {
            behaviors[i].AddBehavior(builder);
        }

        builder.End();
        tree = builder.Build();
        behaviourTreeEnabled = true;
    }

    protected virtual void Update()
    {
        if (!unit.isOwner)
            return;

        // When we want tick the tree
        if (behaviourTreeEnabled && Time.time > nextTick)
        {
            // If we're not alive, don't do anything
            if (!unit.isAlive)
                return;

            nextTick = Time.time + tickRate;
            tree.Tick(time);
        }
    }

    protected virtual void OnDestroy()
    {

    }
}
