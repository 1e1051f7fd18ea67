/*
 * When the game mode ends and flipOnMissionEnd is set, turns the object upside down about x, then
 * moves it by flipOffset along its flipped local axes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skydome : MonoBehaviour {
    public bool flipOnMissionEnd;
    public Vector3 flipOffset;

    void Awake() {
        Game.Subscribe(GameEvent.GameModeEnded, OnGameModeEnded);
    }
    void OnDestroy() {
        Game.UnsubscribeAll(this);
    }

    private void OnGameModeEnded(GameMessage msg) {
        if(flipOnMissionEnd) {
            transform.Rotate(180, 0, 0);
            transform.Translate(flipOffset);
        }
    }
}
