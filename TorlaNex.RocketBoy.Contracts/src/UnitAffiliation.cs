/*
 * A unit's affiliation: None (0), which is also the default, or MONSTER (1).
 */
namespace TorlaNex.RocketBoy.Contracts
{
    public enum UnitAffiliation
    {
        None = 0,
        MONSTER = 1
    }
}
