/// <summary>
/// One achievement and its reveal and claim flags (1 = set).
/// </summary>
public class Achievement
{
    public string StrInfor;
    public int IsRevaled;
    public int IsClaimed;
}
