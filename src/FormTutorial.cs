/// <summary>
/// Old in-game tutorial form; opened and closed through FormBase.
/// </summary>
public class FormTutorial : FormBase
{
}
