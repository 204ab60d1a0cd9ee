/// <summary>
/// Move-in/out animation of the lucky wheel.
/// </summary>
public class GEAnimSpin : GEAnim
{
}
