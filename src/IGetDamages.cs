/// <summary>
/// A skill effect that carries the damage it deals on contact.
/// </summary>
public interface IGetDamages
{
    void GetDame(float dame);
}
