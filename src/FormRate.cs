/// <summary>
/// Asks for a store rating; opened and closed through FormBase.
/// </summary>
public class FormRate : FormBase
{
}
