using Core.Util;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the forms. Open shows the form and, in the menu, hands its tab ids to the tab bar
/// (idTab = currentTabIndex, tab_Prev = _selectedTabIndex) when currentTabIndex is set; Close hides it.
/// </summary>
public class FormBase : BaseGameObject
{
    public CanvasGroup cgForm;
    public bool isOpened;
    public int currentTabIndex;
    public int _selectedTabIndex;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
        isOpened = true;
        if (cgForm != null)
        {
            cgForm.alpha = 1;
        }
        if (UIManager.instance != null && currentTabIndex != 0)
        {
            UIManager.instance.formTab.idTab = currentTabIndex;
            UIManager.instance.formTab.tab_Prev = _selectedTabIndex;
        }
    }

    public virtual void Close()
    {
        isOpened = false;
        if (cgForm != null)
        {
            cgForm.alpha = 0;
        }
        gameObject.SetActive(false);
    }

    public void GetCoins(Text t)
    {
        t.text = Utils.ConvertToMoneyString(ConfigManager.instance.Gold.ToString());
    }

    public void GetGems(Text t)
    {
        t.text = Utils.ConvertToMoneyString(ConfigManager.instance.Gem.ToString());
    }

    public void GetBeans(Text t)
    {
        t.text = Utils.ConvertToMoneyString(ConfigManager.instance.Beans.ToString());
    }
}
