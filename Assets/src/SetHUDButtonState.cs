/*
 * Finds a HUD element by a fixed child name chosen from targetInput, then shows, hides or
 * highlights it, or changes the joystick's visibility. Each public method goes through GetObject,
 * which returns null before the HUD is initialized and logs an error when the search fails.
 * Enabling the component shows its element; disabling it does nothing.
 */
using UnityEngine;
using TorlaNex.RocketBoy.Contracts;
using UnityEngine.UI;

public class SetHUDButtonState : MonoBehaviour {
    public enum HUDInputType {
        LeftJoystick,
        Weapon,
        Synergy,
        Pack,
        Belt,
        Menu,
        Objective,
    }
    private const string LEFT_JOYSTICK = "JoystickLeft";
    private const string WEAPON = "TwinStickSetup";
    private const string SYNERGY = "SynergyAbilityButton";
    private const string PACK = "PackAbilityButton";
    private const string BELT = "BeltAbilityButton";
    private const string MENU = "MenuButton";
    private const string OBJECTIVE = "ObjectiveMask";

    public float delay = 0f;
    public float highlightArrowAngle = 0f;
    public HUDInputType targetInput = HUDInputType.Weapon;

    private void OnEnable() {
        SetButtonEnabled(true);
    }
    private void OnDisable() {
    }
    /// <summary>
    /// The enum value picks the child name, which is searched for under the HUD root object; an
    /// unmapped value uses a placeholder name, so the search fails and the error is logged.
    /// </summary>
    public T GetObject<T>() where T : Component {
        if(!HUD.Initialized) {
            return null;
        }
        T output = null;
        string buttonName = string.Empty;
        switch(targetInput) {
            case HUDInputType.LeftJoystick:
                buttonName = LEFT_JOYSTICK;
                break;
            case HUDInputType.Weapon:
                buttonName = WEAPON;
                break;
            case HUDInputType.Synergy:
                buttonName = SYNERGY;
                break;
            case HUDInputType.Pack:
                buttonName = PACK;
                break;
            case HUDInputType.Belt:
                buttonName = BELT;
                break;
            case HUDInputType.Menu:
                buttonName = MENU;
                break;
            case HUDInputType.Objective:
                buttonName = OBJECTIVE;
                break;
            default:
                buttonName = "Invalid!";
                break;
        }
        output = HUD.Instance.mGameObject.Search<T>(buttonName);
        if(!output) {
            GLog.LogErrorFormat(GLogCategory.Debug, "Failed to find target '{0}'", buttonName);
        }
        return output;
    }
    /// <summary>
    /// Toggles the active state of the found element's GameObject.
    /// </summary>
    public void SetButtonEnabled(bool enabled) {
        var tr = GetObject<RectTransform>();
        if(tr) {
            tr.gameObject.SetActive(enabled);
        }
    }
    /// <summary>
    /// Sets the always-show flag on the joystick, then resets it.
    /// </summary>
    public void ForceJoystickVisibility(bool visible) {
        var joystick = GetObject<VirtualDeviceJoystick>();
        if(joystick) {
            joystick.alwaysShowJoysticks = visible;
            joystick.ResetJoystick();
        }
    }
    /// <summary>
    /// The target is resolved at call time; the highlight with localized text, a paused game and
    /// the arrow angle is shown after delay seconds.
    /// </summary>
    public void HighlightButton(string localizationKey) {
        var target = GetObject<RectTransform>();
        if(target) {
            ThreadedDelegate.ExecuteDelayed(delay, () => {
                Menu_RectTransformHighlighter.Highlight(new Menu_RectTransformHighlighter.HighlightDetails(target) {
                    text = Localization.GetString(localizationKey),
                    pauseGame = true,
                    arrowAngle = highlightArrowAngle
                });
            });
        }
    }
}
