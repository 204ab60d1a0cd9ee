/// <summary>
/// Move-in/out animation of the home screen.
/// </summary>
public class GEAnimHome : GEAnim
{
}
