/// <summary>
/// Achievement screen, opened over home.
/// </summary>
public class FormAchievement : FormBase
{
}
