/// <summary>
/// Marks what runs a data-driven ability.
/// </summary>
public interface IDataDrivenAbilityHandler
{
}
