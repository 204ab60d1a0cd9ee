namespace Core.UI
{
    /// <summary>
    /// Move-in/out animation of the coin shop.
    /// </summary>
    public class GEAnimCoins : GEAnim
    {
    }
}
