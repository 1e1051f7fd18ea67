/*
 * Lets the player either type a display name or log in through Game Center, Facebook or Google.
 * Confirm rejects an empty name or any name equal to a line of nameFilter, then saves the name,
 * runs OnNameInputComplete and closes. A social login success, or player data arriving with a
 * non-empty name, triggers Reload. Reload reconnects to the server and shows an IAP overlay that
 * stays until the Authenticated message closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using Newtonsoft.Json.Linq;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using DG.Tweening;

public class Menu_Login : Menu
{
	public InputField input;
	public Text errorText;
	public TextAsset nameFilter;
	public GameObject socialLoginButtons;

	/// <summary>
	/// Defaults to an empty delegate so the call in OnConfirmPressed works without any listener
	/// attached.
	/// </summary>
	public System.Action OnNameInputComplete = () => { };

	Menu_IAPOverlay overlay;

	protected override void Start()
	{
		base.Start();
		Game.Subscribe(GameEvent.LoginSocialSuccess, OnLoginSocialSuccess, this);
		Game.Subscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated, this);

		if (SocialManager.IsLoggedIntoSocial)
		{
			socialLoginButtons.SetActive(false);
			input.text = Social.Active.localUser.userName;
		}

		// Any overlay already open is closed when this menu starts.
		overlay = Menu.Find<Menu_IAPOverlay>();
		if (overlay != null)
		{
			overlay.Close();
		}
	}

	protected override void OnDestroy()
	{
		Game.UnsubscribeAll(this);
		base.OnDestroy();
	}

	public void OnLoginWithGameCenterPressed()
	{
		Game.BroadcastMessage(GameEvent.LoginSocial).SetData(ThirdPartyIdentifiers.Gamecenter);
	}

	public void OnLoginWithFacebookPressed()
	{
		Game.BroadcastMessage(GameEvent.LoginSocial).SetData(ThirdPartyIdentifiers.Facebook);
	}

	public void OnLoginWithGooglePressed()
	{
		Game.BroadcastMessage(GameEvent.LoginSocial).SetData(ThirdPartyIdentifiers.Google);
	}

	public void OnConfirmPressed()
	{
		var searchedWord = input.text;
		if (string.IsNullOrEmpty(searchedWord))
		{
			DisplayError("MENU_LOGIN_NAME_NOT_ALLOWED");
			return;
		}

		// Each filter line is trimmed, which also strips a trailing '\r', and matched against the
		// whole name case-insensitively: "Admin\r" blocks "ADMIN" but not "Admin1".
		var bannedNames = nameFilter.text.Split('\n');
		for (int c = 0; c < bannedNames.Length; c++)
		{
			var dictionaryEntry = bannedNames[c].Trim();
			if (dictionaryEntry.ToLowerInvariant() == searchedWord.ToLowerInvariant())
			{
				//not allowed
				DisplayError("MENU_LOGIN_NAME_NOT_ALLOWED");
				return;
			}
		}

		// Stops listening first so that later player data updates no longer trigger Reload once a
		// name is chosen.
		Game.Unsubscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated);
		Game.playerData.displayName = searchedWord;
		Game.SaveGame(false);
		OnNameInputComplete();
		Close();

		// Without a social login, the preferred network is set to None.
		if (!SocialManager.IsLoggedIntoSocial)
		{
			SocialManager.SetPreferredNetwork(ThirdPartyIdentifiers.None);
		}
	}

	private void OnLoginSocialSuccess(GameMessage msg)
	{
		input.text = Social.Active.localUser.userName;
		socialLoginButtons.SetActive(false);
		Reload();
	}

	private void OnPlayerDataUpdated(GameMessage msg)
	{
		// A non-empty name in the incoming data means the profile already exists, so the game
		// reloads with it.
		if (!string.IsNullOrEmpty(Game.playerData.displayName))
		{
			Reload();
		}
		else if (overlay != null)
		{
			overlay.Close();
		}
	}

	private void OnAuthenticated(GameMessage msg)
	{
		// Removes itself on first call, so the overlay is closed once per Reload.
		Game.Unsubscribe(GameEvent.Authenticated, OnAuthenticated);
		if (overlay != null)
		{
			overlay.Close();
		}
	}

	private void Reload()
	{
		// The steps run in order: stop data updates, clear player data, reconnect, restart from
		// InitGame, then wait for Authenticated. The overlay is shown with its button hidden.
		Game.Unsubscribe(GameEvent.PlayerDataUpdated, OnPlayerDataUpdated);

		Game.playerData = null;

		Game.Instance.DisconnectFromServer();

		Game.Instance.ConnectToServer();

		Game.SwitchState(GameState.InitGame);

		Game.Subscribe(GameEvent.Authenticated, OnAuthenticated, this);

		overlay = Menu.Display<Menu_IAPOverlay>(false).ShowButton(false);
	}

	private void DisplayError(string localizedText)
	{
		errorText.color = Color.red;
		errorText.text = Localization.GetString(localizedText);
		// Finishes any punch still running so repeated errors do not stack scale changes.
		DOTween.Complete(errorText.transform);
		errorText.transform.DOPunchScale(Vector3.one * 1.025f, 0.5f, 5, 0.5f);
	}
}
