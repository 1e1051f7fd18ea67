/// <summary>
/// Marks what an ability can target.
/// </summary>
public interface IAbilityTargetable
{
}
