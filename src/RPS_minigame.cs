using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stake stepper for one currency. Every button call pushes the current stake to the controller's
/// coinBet or gemBet.
/// </summary>
public class RPS_minigame : MonoBehaviour
{
    [SerializeField]
    public enum typeCurrency {Coin, Gem};
    public typeCurrency TypeCurrency;
    private int maxBetCurrency;

    public Text betCurrencyText;

    public int myCurrency = 100;
    private int betCurrency = 1;    //set in OnStart()
    public int basicCurrency = 1;
    public int deltaCurrency = 1;


    private void OnEnable()
    {
        OnStart();    
    }

    /// <summary>
    /// Runs on every enable, so each showing restarts at basicCurrency. AddBetCurrency and AllIn
    /// cap at what the player holds of TypeCurrency at the press.
    /// </summary>
    private void OnStart()
    {
        betCurrency = basicCurrency; //set basicBet when show popUp
        maxBetCurrency = myCurrency;
        // The shown and the controller's stake follow. The controller sets current in Start, so
        // on the first enable there is none yet and its stake stays 0 until a press.
        betCurrencyText.text = betCurrency.ToString();
        if (RPS_minigam_Controller.current != null)
        {
            if (TypeCurrency == typeCurrency.Coin) RPS_minigam_Controller.current.coinBet = betCurrency;
            else RPS_minigam_Controller.current.gemBet = betCurrency;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// myCurrency is what the player holds of TypeCurrency now.
    /// </summary>
    private void CapAtHoldings()
    {
        myCurrency = TypeCurrency == typeCurrency.Coin ? ConfigManager.instance.Gold : ConfigManager.instance.Gem;
        maxBetCurrency = myCurrency;
    }

    public void AddBetCurrency(string type)
    {
        CapAtHoldings();
        // Steps only while the result stays within the cap. With cap 100 and delta 1, 99 goes to
        // 100 and 100 stays.
        if (betCurrency <= maxBetCurrency-deltaCurrency) //can add +1 because it's int 1 ,deltaCurrency = 1
        {
            //Update Text word to show player
            betCurrency = betCurrency + deltaCurrency;
            betCurrencyText.text = betCurrency.ToString();

        }

        // The controller is updated even when the step was refused. Any type other than "Coin"
        // sets the gem stake.
        if (type == "Coin")
        {
            //call to RPS box for pass betCurrency
            RPS_minigam_Controller.current.coinBet = betCurrency;

        } else
        {
            RPS_minigam_Controller.current.gemBet = betCurrency;
        }
    }

    public void AllIn(string type)
    {
        //Set betCurrency to max.
        CapAtHoldings();
        betCurrency = maxBetCurrency;
        betCurrencyText.text = betCurrency.ToString();

        if (type == "Coin")
        {
            RPS_minigam_Controller.current.coinBet = betCurrency;

        }
        else
        {
            RPS_minigam_Controller.current.gemBet = betCurrency;
        }
    }

    public void ReduceBetCurrency(string type)
    {
        // Never goes below basicCurrency. With basic 1 and delta 1, 2 goes to 1 and 1 stays.
        if (betCurrency >= basicCurrency+deltaCurrency) //basic bet is final commitment
        {
            betCurrency = betCurrency - deltaCurrency;
            betCurrencyText.text = betCurrency.ToString();
        }
        if (type == "Coin")
        {
            RPS_minigam_Controller.current.coinBet = betCurrency;

        }
        else
        {
            RPS_minigam_Controller.current.gemBet = betCurrency;
        }
    }
}
