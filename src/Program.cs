/*
 * Entry point: builds the game, runs its loop, and disposes it afterwards.
 */
namespace GameStateManagement
{
    static class Program
    {
        static void Main()
        {
            using (GameStateManagementGame game = new GameStateManagementGame())
            {
                game.Run();
            }
        }
    }
}
