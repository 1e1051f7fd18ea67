using System;

/// <summary>
/// A condition a mission needs for victory.
/// </summary>
public interface IVictoryCondition
{
    bool IsRequiredForVictory { get; set; }
    Action OnValidationChanged { get; set; }
    bool IsValid();
}
