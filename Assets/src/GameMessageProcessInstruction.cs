/// <summary>
/// How a subscriber wants its game messages processed.
/// </summary>
public enum GameMessageProcessInstruction
{
    Realtime,
    Simulation,
}
