/*
 * Four screen states numbered 0 to 3, where TransitionOn, being 0, is the default.
 */
namespace GameStateManagement
{
    public enum ScreenState
    {
        TransitionOn = 0,
        Active = 1,
        TransitionOff = 2,
        Hidden = 3
    }
}
