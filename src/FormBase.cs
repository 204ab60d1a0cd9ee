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

    static int frameBack = -1;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// Back key in the menu: the form the tab bar shows sends it to FormTab.OnClickBack, once a frame.
    /// </summary>
    protected virtual void Update()
    {
        UIManager ui = UIManager.instance;
        if (ui != null && isOpened && currentTabIndex != 0 && ui.formTab.idTab == currentTabIndex
            && Input.GetKeyDown(KeyCode.Escape) && frameBack != Time.frameCount)
        {
            frameBack = Time.frameCount;
            ui.formTab.OnClickBack();
        }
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
