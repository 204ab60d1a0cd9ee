/// <summary>
/// Move-in/out animation of the panels that slide up from the bottom.
/// </summary>
public class GeAnimBottom : GEAnim
{
}
