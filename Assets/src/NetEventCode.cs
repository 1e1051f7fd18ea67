/// <summary>
/// Room events; NetService sends the code as the first (byte) parameter of an Event message.
/// </summary>
public enum NetEventCode : byte
{
    LootDropped = 1,
    ROOM_DROPITEM = LootDropped,
    AwardReviveTime = 2
}
