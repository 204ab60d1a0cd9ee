/// <summary>
/// Tells the player that hero 2 is unlocked; opened and closed through FormBase.
/// </summary>
public class FormUnlockVegeta : FormBase
{
}
