/*
 * Builds an InControl action set whose actions are all created in the constructor. The eight
 * single-direction stick actions are the inputs of the two two-axis actions Move and Look. Ability
 * actions are numbered from zero, so slot i is the action named "Ability i".
 */
using InControl;

/// <summary>
/// The input actions a player's character reads: movement and look sticks, dodge, interact and
/// one action per ability slot. GameUnit.SetupActions binds the device controls to them.
/// </summary>
public class CharacterActions : PlayerActionSet
{
    public PlayerAction LeftStickLeft;
    public PlayerAction LeftStickRight;
    public PlayerAction LeftStickUp;
    public PlayerAction LeftStickDown;
    public PlayerAction RightStickLeft;
    public PlayerAction RightStickRight;
    public PlayerAction RightStickUp;
    public PlayerAction RightStickDown;
    public PlayerTwoAxisAction Move;
    public PlayerTwoAxisAction Look;
    public PlayerAction Dodge;
    public PlayerAction Interact;
    public PlayerAction[] abilityActions;

    public CharacterActions(int abilityCount)
    {
        LeftStickLeft = CreatePlayerAction("Move Left");
        LeftStickRight = CreatePlayerAction("Move Right");
        LeftStickUp = CreatePlayerAction("Move Up");
        LeftStickDown = CreatePlayerAction("Move Down");
        RightStickLeft = CreatePlayerAction("Look Left");
        RightStickRight = CreatePlayerAction("Look Right");
        RightStickUp = CreatePlayerAction("Look Up");
        RightStickDown = CreatePlayerAction("Look Down");
        // Down comes before Up because the arguments run negative X, positive X, negative Y,
        // positive Y; swapping them would invert vertical movement.
        Move = CreateTwoAxisPlayerAction(LeftStickLeft, LeftStickRight, LeftStickDown, LeftStickUp);
        Look = CreateTwoAxisPlayerAction(RightStickLeft, RightStickRight, RightStickDown, RightStickUp);
        Dodge = CreatePlayerAction("Dodge");
        Interact = CreatePlayerAction("Interact");

        // The array index is the ability slot: abilityCount 3 gives "Ability 0", "Ability 1" and
        // "Ability 2", and 0 leaves the array empty.
        abilityActions = new PlayerAction[abilityCount];
        for (int i = 0; i < abilityCount; ++i)
        {
            abilityActions[i] = CreatePlayerAction("Ability " + i);
        }
    }
}
