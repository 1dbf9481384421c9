/*
 * Key kinds numbered 0 to 4, with None as the zero default.
 */
namespace GameStateManagement.Gameplay
{
    public enum KeyType
    {
        None   = 0,
        Chakra = 1,
        Lotus  = 2,
        Mace   = 3,
        Conch  = 4
    }
}
