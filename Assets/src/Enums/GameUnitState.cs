using System;

/// <summary>
/// States of a unit's state machine. They are bits so that GameUnit.enabledStates can hold a set
/// of them.
/// </summary>
[Flags]
public enum GameUnitState
{
    intro = 1 << 0,
    idle = 1 << 1,
    moving = 1 << 2,
    move = moving,
    ability = 1 << 3,
    dead = 1 << 4,
    dodging = 1 << 5,
    stunned = 1 << 6,
    interacting = 1 << 7,
}
