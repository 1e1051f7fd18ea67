/*
 * When the watched unit dies, switches the game to LevelComplete after delayBeforeVictory seconds;
 * IsValid always reports true.
 */
using UnityEngine;

public class VictoryCondition_DefeatBoss : VictoryCondition_GameUnit {
    public float delayBeforeVictory = 5f;

    override protected void OnUnitDied(GameUnit unit) {
        GLog.Log(GLogCategory.Video, "DefeatBossVictoryCondition.OnUnitDied");
        ThreadedDelegate.ExecuteDelayed(delayBeforeVictory, () => {
            Game.SwitchState(TorlaNex.RocketBoy.Contracts.GameState.LevelComplete);
        });
    }

    public override bool IsValid() {
        return true;
    }
}
