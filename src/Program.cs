/*
 * Creates the game, runs its loop until it exits, then disposes it.
 */
namespace RevengeoftheBall
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (RevengeoftheBallGame game = new RevengeoftheBallGame())
            {
                game.Run();
            }
        }
    }
}
