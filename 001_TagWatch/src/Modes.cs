/*
 * The reader connection states, the security mode that chooses the AFI written to newly seen tags,
 * and the two library AFI values: Sensitized (the item sets off the gate) and Desensitized (lent).
 */
namespace TagWatch;

public enum ConnectionStatus { Disconnected, Connected, Unlicensed }

public enum SecurityMode { Unchanged, Sensitize, Desensitize }

public static class LibraryAfi
{
    public const byte Sensitized = 0x07;
    public const byte Desensitized = 0xC2;
}
