/*
 * Loading screen that records itself as the static Instance, shows a random tip when a data model
 * exists and starts a 10-second fade to clear. While enabled it listens for game state changes and
 * closes on any state outside a fixed list. It closes at once when a mission is being tested.
 * Resetting resets the nebula backdrop and closing disables it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using DG.Tweening;
using TorlaNex.RocketBoy.Contracts;

public class Menu_Loading : Menu
{
	public new static Menu_Loading Instance;

	public Text label;
	public Slider progress;
	public Text tipText;
	public GameObject tipBG;
	public RawImage[] BGs;

	protected override void Start()
	{
		base.Start();
		Instance = this;
		if (Game.dataModel)
		{
			tipText.text = Game.dataModel.GetRandomTip();
		}

		FadeToColor.FadeTo(Color.clear, 10f);

		if (Game.testingMission)
		{
			Close();
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();

		Game.Subscribe(GameEvent.GameStateChanged, OnGameStateChanged, this);
	}

	protected override void OnDisable()
	{
		base.OnDisable();

		// Drops every subscription this menu made, including the state listener added on enable.
		Game.UnsubscribeAll(this);
	}

	public override void ResetState()
	{
		NebulaBackdrop.ResetBackdrop();
		base.ResetState();
	}

	public override void Close()
	{
		NebulaBackdrop.DisableBackdrop();
		base.Close();
	}

	private void OnGameStateChanged(GameMessage msg)
	{
		var state = msg.Get<GameState>();
		// The listed states keep the loading screen up; any other state closes it.
		switch (state)
		{
			case GameState.InitGame:
			case GameState.TitleRoom:
			case GameState.Epiphany:
			case GameState.ServerSearching:
			case GameState.ServerConnected:
			case GameState.ServerAuthenticated:
			case GameState.RequestServer:
			case GameState.Town:
			case GameState.StagingRoom:
			case GameState.LoadingMission:
			case GameState.GameplayPaused:
				break;
			default:
				Close();
				break;
		}
	}
}
