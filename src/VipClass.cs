/// <summary>
/// One VIP level: isRevealed is 1 once reached, isClaim 1 once its reward is taken.
/// </summary>
[System.Serializable]
public class VipClass
{
    public int isRevealed;
    public int isClaim;
}
