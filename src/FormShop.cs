/// <summary>
/// Hero shop: the gold cost of each transform tier of the current hero, lstCostGoku[tier].
/// </summary>
public class FormShop : FormBase
{
    public int[] lstCostGoku;
}
