/*
 * Two player states, where Normal, being 0, is the default value.
 */
namespace GameStateManagement.Gameplay
{
    public enum PlayerState
    {
        Normal = 0,
        Invincible = 1
    }
}
