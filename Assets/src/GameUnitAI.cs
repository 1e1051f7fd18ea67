/*
 * Adds AI to units that need it. NPCs only get the longer AI path limit on their agent, while bots
 * and forced player units also get three AI components, which DisableAI destroys.
 */
using UnityEngine;

public partial class GameUnit
{
    #region AI

    public virtual void EnableAI(bool force = false)
    {
        // Player units with a real owner are skipped unless forced.
        if (!force && !data.npc && !isBot)
            return;

        if (data.npc)
        {
            mAgent.maxPathLenth = AstarAgent.maxAIPathLength;
        }
        else
        {
            mGameObject.AddComponent<AI_BasicAbilityUser>();
            mGameObject.AddComponent<AI_CompanionPlayer>();
            mGameObject.AddComponent<AI_BehaviorTree>();
            mAgent.maxPathLenth = AstarAgent.maxAIPathLength;
        }
    }

    public virtual void DisableAI()
    {
        if (!data.npc)
        {
            var behaviorTree = GetComponent<AI_BehaviorTree>();
            if (behaviorTree)
                Destroy(behaviorTree);

            var baseBehaviors = GetComponents<AI_BehaviorBase>();
            for (int i = 0; i < baseBehaviors.Length; ++i)
                Destroy(baseBehaviors[i]);
        }
    }
    #endregion
}
