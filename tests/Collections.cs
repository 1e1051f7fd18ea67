using Xunit;

/// <summary>
/// Tests that hold what a process has only once run one at a time, after the others: the game-server stand-in on
/// the dev build info's fixed port, the in-process game of the engine stand-in, and application domains of their
/// own (Mono does not load a new domain safely while other tests run).
/// </summary>
[CollectionDefinition("Server", DisableParallelization = true)]
public class ServerCollection
{
}
