using System.Collections.Generic;
using TorlaNex.RocketBoy.Contracts;
using TorlaNex.RocketBoy.Contracts.AbilitySystem;
using Xunit;

public class AbilitySystemTests
{
    static readonly AbilityPerkSlot slot = (AbilityPerkSlot)1;

    [Fact]
    public void CurveValueLiesBetweenMinAndMaxThenPerksAdd()
    {
        var range = new DataDrivenAbilityTargeterFloatValue { mode = DataDrivenAbilityTargeterFloatValueMode.CURVE, minValue = 2f, maxValue = 10f };
        range.perks.Add(new DataDrivenAbilityPerk { slot = slot, type = AbilityPerkType.Value, applyType = StatApplyType.CONSTANT, value = 1f });

        Assert.Equal(8f, range.GetValue(c => 0.75f, null));
        Assert.Equal(10f, range.GetValue(c => 0.75f, new Dictionary<AbilityPerkSlot, int> { { slot, 2 } }));
    }

    [Fact]
    public void MaxTargetsPerkIsTruncatedAndOtherPerkTypesAreIgnored()
    {
        var targeter = new DataDrivenAbilityTargeter { maxTargets = 3, rehitChance = 0.1f };
        targeter.perks.Add(new DataDrivenAbilityPerk { slot = slot, type = AbilityPerkType.MaxTargets, applyType = StatApplyType.PERCENTAGE, value = 0.5f });
        var upgrades = new Dictionary<AbilityPerkSlot, int> { { slot, 1 } };

        Assert.Equal(4, targeter.GetPerkMaxTargets(upgrades));
        Assert.Equal(0.1f, targeter.GetPerkRehitChance(upgrades));
    }
}
