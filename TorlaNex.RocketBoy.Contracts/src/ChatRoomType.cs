/*
 * Chat room kinds: global, group, or one player with another.
 */
namespace TorlaNex.RocketBoy.Contracts
{
    public enum ChatRoomType
    {
        GLOBAL = 0,
        GROUP = 1,
        PLAYER_1_TO_1 = 2
    }
}
