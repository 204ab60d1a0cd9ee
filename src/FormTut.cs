using UnityEngine.UI;

/// <summary>
/// A tutorial hint; idTut 1 after the first win points to the heroes shop.
/// </summary>
public class FormTut : FormBase
{
    static readonly string[] lstTut = { "Use your skills to defeat the enemies!", "You won! Spend your gold on new transformations in the Heroes shop." };
    public int idTut;
    public Text txt_Tut;

    public override void Open()
    {
        base.Open();
        txt_Tut.text = lstTut[idTut];
    }
}
