/// <summary>
/// In-game beans form; opened and closed through FormBase.
/// </summary>
public class FormBean : FormBase
{
}
