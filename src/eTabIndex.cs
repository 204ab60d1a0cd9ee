/// <summary>
/// Tab ids of the menu tab bar; Right is the coin shop tab.
/// </summary>
public enum eTabIndex
{
    Right = 2
}
