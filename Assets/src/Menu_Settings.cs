/*
 * Settings menu that shows and edits Game.preferences and broadcasts SettingsUpdated after each
 * change. It also offers social login and redeem-code entry. Start decides what to show by room
 * state: outside a room the quit button is hidden, inside one the redeem and social buttons are.
 * The render-quality and battery labels are chosen by matching the stored value against the
 * renderOptions and targetFPS arrays, and the option modals write the chosen value back. To
 * redeem, the menu subscribes to RedeemItems, sends the code and shows an overlay; the reply
 * closes the overlay and then either shows an invalid-code message or closes the menu.
 * ValidateCodeInput reformats typed text into dash-separated groups of five.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorlaNex.RocketBoy;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Utilities;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

public class Menu_Settings : Menu {
    public Toggle sfxToggle;
    public Toggle musicToggle;
    public Toggle joystickToggle;
    public Text languageText;
    public Text renderText;
    public Text batteryText;
    public Button quitButton;
    public Button mainRedeemButton;
    public GameObject socialButtons;
    public InputField codeInput;
    public Text invalidCodeText;
    public Button redeemButton;

    /// <summary>
    /// Index i goes with the label key MENU_OPTIONS_RENDERQUALITY_i. A stored value that matches no
    /// entry exactly leaves the label unchanged.
    /// </summary>
    private float[] renderOptions = new float[] {
        1f,
        0.75f,
        0.5f
    };

    /// <summary>
    /// Index i goes with MENU_OPTIONS_BATTERYUSAGE_i, matched the same way.
    /// </summary>
    private int[] targetFPS = new int[] {
        60,
        30
    };

    /// <summary>
    /// The last formatted code written to the field. It tells whether anything changed and whether
    /// a dash was just added.
    /// </summary>
    private string lastString = string.Empty;

    /// <summary>
    /// Only uppercase letters and digits survive in a code.
    /// </summary>
    private List<char> validCharacters =
        new List<char>("ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890".ToCharArray());

    protected override void Start() {
        base.Start();

        Game.Subscribe(GameEvent.LoginSocialSuccess, this.OnLoginWithSocialSuccess);

        if (!NetService.inRoom) {
            this.quitButton.gameObject.SetActive(false);
            // Social buttons appear outside a room only when the player is not yet logged in.
            this.SetSocialButtonsEnabled(!SocialManager.IsLoggedIntoSocial);
        } else {
            this.mainRedeemButton.gameObject.SetActive(false);
            this.SetSocialButtonsEnabled(false);
        }

        this.sfxToggle.isOn = Game.preferences.soundEffects;
        this.musicToggle.isOn = Game.preferences.music;
        this.joystickToggle.isOn = Game.preferences.joystickFollow;

        // Removed again in Close.
        Localization.OnLanguageChanged += this.OnLanguageChanged;

        Localization.Languages currentLanguage = (Localization.Languages) Game.preferences.language;
        this.languageText.text =
            Localization.GetStringFormat("LANGUAGE_{0}", currentLanguage.ToString().ToUpperInvariant());

        // Fills in the render and battery labels for the current language.
        this.OnLanguageChanged();
        this.invalidCodeText.gameObject.SetActive(false);
        // Formatting an empty code leaves the redeem button disabled, unless characterLimit is
        // zero.
        this.ValidateCodeInput(string.Empty);
    }

    public override void Close() {
        Localization.OnLanguageChanged -= this.OnLanguageChanged;

        base.Close();
    }

    private void SetSocialButtonsEnabled(bool enabled) {
        this.socialButtons.SetActive(enabled);
    }

    /// <summary>
    /// Recomputes both option labels from the stored preferences by index. A value with no match
    /// leaves its label as it was.
    /// </summary>
    private void OnLanguageChanged() {
        for (int i = 0; i < this.renderOptions.Length; i++) {
            if (Game.preferences.renderQuality == this.renderOptions[i]) {
                this.renderText.text = Localization.GetStringFormat("MENU_OPTIONS_RENDERQUALITY_{0}", i);
            }
        }

        for (int i = 0; i < this.targetFPS.Length; i++) {
            if (Game.preferences.targetFPS == this.targetFPS[i]) {
                this.batteryText.text = Localization.GetStringFormat("MENU_OPTIONS_BATTERYUSAGE_{0}", i);
            }
        }
    }

    private void OnLoginWithSocialSuccess(GameMessage msg) {
        // Links the account to the active social user's id, then hides the login buttons.
        NetService.Instance.AssociateAccountWithId(Social.Active.localUser.id);
        this.SetSocialButtonsEnabled(false);
    }

    /// <summary>
    /// Reply to RedeemCodePressed. It closes the overlay that method opened, then treats a null or
    /// empty item list as an invalid code.
    /// </summary>
    private void OnRedeemItems(GameMessage msg) {
        Menu_IAPOverlay overlay = Menu.Find<Menu_IAPOverlay>();

        if (overlay != null) {
            overlay.Close();
        }

        List<ItemInfo> items = msg.Get<List<ItemInfo>>();

        if (items == null || items.Count == 0) {
            this.invalidCodeText.gameObject.SetActive(true);
        } else {
            this.Close();
        }
    }

    public void ToggleSoundPressed(bool value) {
        Game.preferences.soundEffects = value;
        Game.BroadcastMessage(GameEvent.SettingsUpdated);
    }

    public void ToggleMusicPressed(bool value) {
        Game.preferences.music = value;
        Game.BroadcastMessage(GameEvent.SettingsUpdated);
    }

    public void ToggleJoystickFollow(bool value) {
        Game.preferences.joystickFollow = value;
        Game.BroadcastMessage(GameEvent.SettingsUpdated);
    }

    public void SelectLanguagePressed() {
        Menu_SelectOptionModal options = Display<Menu_SelectOptionModal>();

        List<Localization.Languages> languages = new List<Localization.Languages>();
        List<string> optionStrings = new List<string>();

        // One option per enum value. The chosen language is stored as its int value.
        foreach (Localization.Languages lang in EnumData<Localization.Languages>.values) {
            languages.Add(lang);
            optionStrings.Add(Localization.GetStringFormat("LANGUAGE_{0}", lang.ToString().ToUpperInvariant()));
        }

        options.SetOptions(languages.ToArray(),
            optionStrings.ToArray(),
            (l) => {
                LocalizationSetter.SetLanguage(l);
                this.languageText.text = Localization.GetStringFormat("LANGUAGE_{0}", l.ToString().ToUpperInvariant());
                Game.preferences.language = (int) l;
                Game.BroadcastMessage(GameEvent.SettingsUpdated);
            });
    }

    public void RenderQualityPressed() {
        string[] qualityOptionStrings = new string[] {
            Localization.MENU_OPTIONS_RENDERQUALITY_0,
            Localization.MENU_OPTIONS_RENDERQUALITY_1,
            Localization.MENU_OPTIONS_RENDERQUALITY_2
        };

        Menu_SelectOptionModal options = Display<Menu_SelectOptionModal>();

        options.SetOptions(this.renderOptions,
            qualityOptionStrings,
            (quality) => {
                // Sets the label by the chosen value's index, so labels stay in step with the
                // renderOptions order.
                for (int i = 0; i < this.renderOptions.Length; i++) {
                    if (this.renderOptions[i] == quality) {
                        this.renderText.text = qualityOptionStrings[i];
                    }
                }

                Game.preferences.renderQuality = quality;
                Game.BroadcastMessage(GameEvent.SettingsUpdated);
            });
    }

    public void BatterUsagePressed() {
        string[] qualityOptionStrings = new string[] {
            Localization.MENU_OPTIONS_BATTERYUSAGE_0, Localization.MENU_OPTIONS_BATTERYUSAGE_1
        };

        Menu_SelectOptionModal options = Display<Menu_SelectOptionModal>();

        options.SetOptions(this.targetFPS,
            qualityOptionStrings,
            (quality) => {
                // Same index lookup against targetFPS.
                for (int i = 0; i < this.targetFPS.Length; i++) {
                    if (this.targetFPS[i] == quality) {
                        this.batteryText.text = qualityOptionStrings[i];
                    }
                }

                Game.preferences.targetFPS = quality;
                Game.BroadcastMessage(GameEvent.SettingsUpdated);
            });
    }

    public void QuitPressed() {
        Game.SwitchState(GameState.MainMenu);

        // Analytics go out only when a room is active, carrying the scene name and the room
        // object's name.
        if (Room.activatedRoom != null) {
            Game.BroadcastMessage(GameEvent.Analytics)
                .SetData(AnalyticsEvent.QuitMission)
                .SetData(SceneManager.GetActiveScene().name)
                .SetData(Room.activatedRoom.gameObject.name);
        }
    }

    public void LoginWithGooglePressed() {
        // Login success comes back through LoginSocialSuccess, which Start subscribes to.
        Game.BroadcastMessage(GameEvent.Login)
            .SetData(ThirdPartyIdentifiers.GooglePlayGames);
    }

    public void LoginWithGameCenterPressed() {
        Game.BroadcastMessage(GameEvent.Login)
            .SetData(ThirdPartyIdentifiers.GameCenter);
    }

    public void LoginWithFacebookPressed() {
        Game.BroadcastMessage(GameEvent.Login)
            .SetData(ThirdPartyIdentifiers.Facebook);
    }

    public void RedeemCodePressed() {
        this.invalidCodeText.gameObject.SetActive(false);
        // Subscribes before sending the request, so the reply handler is already in place.
        Game.Subscribe(GameEvent.RedeemItems, this.OnRedeemItems, this);

        NetService.Instance.RedeemCode(this.codeInput.text);
        Menu.Display<Menu_IAPOverlay>();
    }

    public void ValidateCodeInput(string input) {
        // Strips dashes and uppercases before filtering. Any invalid character empties lastString,
        // so the cleaned text is written back and no caret move is triggered.
        input = input.Replace("-", string.Empty);
        input = input.ToUpperInvariant();
        string filteredCode = string.Empty;

        for (int i = 0; i < input.Length; i++) {
            if (this.validCharacters.Contains(input[i])) {
                filteredCode += input[i];
            } else {
                this.lastString = string.Empty;
            }
        }

        input = filteredCode;

        // A dash is added as soon as a group of five fills: "ABCDE" becomes "ABCDE-", "ABCDEF"
        // becomes "ABCDE-F", ten characters become "ABCDE-FGHIJ-", and twelve become
        // "ABCDE-FGHIJ-KL".
        if (input.Length > 10) {
            input = string.Format("{0}-{1}-{2}",
                input.Substring(0, 5),
                input.Substring(5, 5),
                input.Substring(10, input.Length - 10));
        } else if (input.Length == 10) {
            input = string.Format("{0}-{1}-",
                input.Substring(0, 5),
                input.Substring(5, 5));
        } else if (input.Length > 5) {
            input = string.Format("{0}-{1}",
                input.Substring(0, 5),
                input.Substring(5, input.Length - 5));
        } else if (input.Length == 5) {
            input = string.Format("{0}-", input);
        }

        bool caretMoveFlag = false;

        // When the previous text did not end in a dash but the new one does, a dash was just
        // inserted, so the caret must jump past it.
        if (this.lastString.Length > 0 && input.Length > 0
                                       && this.lastString[this.lastString.Length - 1] != '-' &&
                                       input[input.Length - 1] == '-') {
            caretMoveFlag = true;
        }

        // Rewrites the field only when the formatted text differs from what was last written.
        if (this.lastString != input) {
            this.lastString = input;
            this.codeInput.text = input;
            this.codeInput.ForceLabelUpdate();
        }

        if (caretMoveFlag) {
            this.codeInput.caretPosition = input.Length + 1;
            this.codeInput.ForceLabelUpdate();
        }

        // Length counts the dashes too. With a limit of 17, for example, the button turns on at
        // fifteen code characters plus two dashes.
        this.redeemButton.interactable = input.Length == this.codeInput.characterLimit;
    }
}
