namespace TorlaNex.RocketBoy.Contracts.AbilitySystem
{
    /// <summary>
    /// The unit's ability slot (and animation index) that an ability takes; None takes no slot.
    /// </summary>
    public enum DataDrivenAbilityUnitAction
    {
        None = -1,
        WEAPON = 0,
        AttackAbility = WEAPON
    }
}
