/*
 * Lets one gameplay scene be played straight from the editor by faking the boot-to-mission flow.
 * Awake waits for the boot state. OnBootedEnter then builds a throwaway player profile and
 * connects to the server. OnConnected joins a queue named after the scene and installs a pre-game
 * handler. After a short delay it requests the state change, marks the local player ready and
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

using TorlaNex.RocketBoy.Contracts;

[ExecuteInEditMode]
public class SceneTester : MonoBehaviour {

    public int waveOverride;

    void Awake() 
	{
        // ExecuteInEditMode makes Awake run in the editor as well, so setup is limited to play
        // mode.
        if (!Application.isPlaying)
            return;

        LevelManager.CreateInstance();
        Game.testingMission = true;
        if (Game.Instance)
        {
            Game.Instance.stateMachineGameState.AddStateEnterAction(GameState.BootState, OnBootedEnter);
            // If the game reached the boot state before this component woke, the enter action
            // registered above will not fire, so it is called directly.
            if (Game.Instance.stateMachineGameState.currentState == GameState.BootState)
                OnBootedEnter();
        }
    }

    private void OnBootedEnter()
    {
        // Each run gets a fresh profile with a random device id, 2000 gems and every unit in the
        // data model hired.
        var id = Guid.NewGuid();
        Game.playerData = new PlayerData();
        Game.playerData.SetCurrency(CurrencyType.Gems, 2000);

        Game.playerData.devices.Add(id.ToString());
        Game.playerData.displayName = "TestPlayer";
        foreach (KeyValuePair<int, UnitData> entry in Game.dataModel.units)
        {
            Game.playerData.units.Add(entry.Key, new PlayerUnitData()
            {
                hired = true
            });
        }


        Game.Subscribe(GameEvent.ConnectedToServer, OnConnected, this);
        Game.Instance.ConnectToServer();
    }

    private void OnConnected(GameMessage msg)
    {
        NetService.Instance.JoinQueue(new string[] { SceneManager.GetActiveScene().name });

        Game.Subscribe(GameEvent.GameStateChanged, gameMessage => {
            var state = gameMessage.Get<GameState>();

            // While a RoomTester is in the scene, this handler ignores every state change.
            if (FindObjectOfType<RoomTester>())
                return; //Ignore and allow the RoomTester to handle this for tesitng purposes

            switch (state)
            {
                case GameState.PreGameState:
                    if (LevelManager.Instance) {
                        GLog.Log(GLogCategory.LEVELMANAGER,"Created LevelManager");
                        LevelManager.Instance.InitializeLevel();
                    }

                    // The spawn position is taken from the room's entrance only outside the scene
                    // named testing, and only when exactly one Room exists.
                    if(SceneManager.GetActiveScene().name != "testing" && FindObjectsOfType<Room>().Length == 1)
                    {
                        Room room = FindObjectOfType<Room>();
                        if (room.entrance)
                        {
                            LevelManager.SpawnPosition = room.entrance.mTransform.position;
                        }
                    }
                    break;
            }
        });

        // After 0.5 seconds the scene name is sent as a state change request. On success, a
        // ModularWorldGenerator in the scene selects mission generation; otherwise the pre-game
        // state is chosen.
        ThreadedDelegate.ExecuteDelayed(0.5f,() => {
            Game.BroadcastMessage(GameEvent.ChangeGameStateRequest)
                .SetData(SceneManager.GetActiveScene().name)
                .OnSuccess(() =>
                {
                    var generator = FindObjectOfType<ModularWorldGenerator>();
                    if (generator != null)
                    {
                        Game.SwitchState(GameState.MissionGenerationState);
                    }
                    else
                    {
                        Game.SwitchState(GameState.PreGameState);
                    }
                    if (Menu.Find<Menu_MissionBriefing>())
                    {
                        Menu.Find<Menu_MissionBriefing>().Close();
                    }
                });

            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.ClientLevelLoaded, true);
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerReady, true);
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerAlive, true);
            NetService.Instance.SetPlayerProperty(NetService.localClient.playerId, PlayerProperty.PlayerJoined, true);

            // The object is destroyed inside the same delayed callback; the success handler relies
            // only on static lookups, not on this component's fields.
            Destroy(gameObject);
        });
    }
}
