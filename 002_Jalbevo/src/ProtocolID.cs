namespace Jalbevo
{
    /// <summary>
    /// Message types by their Header value.
    /// </summary>
    public enum ProtocolID : uint
    {
        C2B_BattleAcceleration = 12853697,
        C2B_BattleCast = 9145457,
    }
}
