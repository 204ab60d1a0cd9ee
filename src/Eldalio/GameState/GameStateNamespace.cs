namespace Eldalio.GameState
{
    // Holds the namespace that PopupLevel imports.
    internal class GameStateNamespace
    {
    }
}
