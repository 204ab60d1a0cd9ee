/// <summary>
/// Move-in/out animation of the free-coins screen.
/// </summary>
public class GEAnimFreeCoin : GEAnim
{
}
