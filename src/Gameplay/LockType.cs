/*
 * Lock kinds matching KeyType member for member, in names and numbers.
 */
namespace GameStateManagement.Gameplay
{
    public enum LockType
    {
        None   = 0,
        Chakra = 1,
        Lotus  = 2,
        Mace   = 3,
        Conch  = 4
    }
}
