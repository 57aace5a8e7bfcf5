using Shared;

namespace Toy_Blast.Code_Files
{
    /// <summary>
    /// The coin shop the power shop's "yes" leads to. Nothing opens it, so it is a bare screen.
    /// </summary>
    class BuyCoinsScreen : GameScreen
    {
        public static readonly BuyCoinsScreen Instance = new BuyCoinsScreen();
    }
}
