/*
 * Runs one betting round of a three-choice hand game against a random computer pick. Play takes
 * the stake from the gems and gold held by ConfigManager, Choose settles the round through
 * CheckResult and OnResultCallBack, which pays back into ConfigManager, and OnResetPlay restores
 * the panels for the next round. The stake fields are written from outside through the static
 * current, so Play must run before Choose, and DoubleRewardBet only changes the payout if pressed
 * before the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class RPS_minigam_Controller : MonoBehaviour {

    /// <summary>
    /// Set in Start; RPS_minigame writes gemBet and coinBet through it.
    /// </summary>
    public static RPS_minigam_Controller current;

    public GameObject PanelBet;
    public GameObject PanelPlay;
    public GameObject ComChoiceRandom;
    public GameObject ResetBtn;

    public GameObject notBetPopup;

    public GameObject doubleRewardBtn;
    public GameObject doubleRewardText;
    //gemBet & coinBet set by RPS_minigame
    public int gemBet = 0;
    public int coinBet = 0;
    /// <summary>
    /// Payout for the round, built in OnResultCallBack and moved into ConfigManager by
    /// saveCurrency.
    /// </summary>
    private int myGem;
    private int myCoin;

    public Text betText;
    public Text resultText;


    /// <summary>
    /// Indexed by choice minus one, so this and PlayerChoice need at least three elements for
    /// choices 1 to 3.
    /// </summary>
    public GameObject[] comChoiceDis;

    public GameObject[] PlayerChoice;
    /// <summary>
    /// Locks the round after one pick until OnResetPlay clears it.
    /// </summary>
    private bool isChoose = false;
    /// <summary>
    /// Set by DoubleRewardBet; raises a win's payout from two to three times the stake.
    /// </summary>
    private bool isDouble = false;

    enum result
    {
        Win,
        Draw,
        Lose
    }
    result Result;
    // Use this for initialization
    void Start () {
        current = this;
	}
    public void OnResetPlay()
    {
        PanelBet.SetActive(true);
        resultText.text = string.Empty;
        ResetBtn.SetActive(false);
        isChoose = false;
        ComChoiceRandom.SetActive(true);
        // Shows all three player options again and hides the computer's previous pick.
        for (var i = 0; i<3; i++)
        {
            comChoiceDis[i].SetActive(false);
            PlayerChoice[i].SetActive(true);
        }
        isDouble = false;
        doubleRewardText.SetActive(false);
        doubleRewardBtn.SetActive(true);
    }
    public void Play()
    {
        // A stake kept from the last round never exceeds what the player holds now.
        gemBet = Mathf.Min(gemBet, ConfigManager.instance.Gem);
        coinBet = Mathf.Min(coinBet, ConfigManager.instance.Gold);
        // With nothing staked the round does not start and nothing is taken.
        if (gemBet == 0 && coinBet == 0)
        {
            //alert
            Debug.Log("You have not bet yet");
            notBetPopup.SetActive(true);
        } else
        {
            PanelBet.SetActive(false);
            PanelPlay.SetActive(true);
            betText.text = "You bet " + gemBet + " gems & " + coinBet + " Coins";
            Debug.Log("You bet " + gemBet + " gems & " + coinBet + " Coins");
            // The stake is paid here; OnResultCallBack pays it back with the winnings.
            ConfigManager.instance.Gem -= gemBet;
            ConfigManager.instance.Gold -= coinBet;
        }
        
    }

    
    public void Choose(int playerChoice)
    {
        if (!isChoose)
        {
            DisplayPlayerChoice(playerChoice);
            CheckResult(playerChoice);
            isChoose = true;
        }
    }

    private void CheckResult(int playerChoice)
    {
        // Unity's integer Range excludes its maximum, so comChoice is 1, 2 or 3.
        int comChoice = Random.Range(1, 4);
        DisplayComChoice(comChoice);
        // Each choice beats one other and loses to the third: 1 beats 3, 2 beats 1, 3 beats 2.
        if (comChoice == playerChoice)
        {
            //draw
            Result = result.Draw;
        } else if (playerChoice == 1)
        {
            if (comChoice == 2)
            {
                Result = result.Lose;
            } else if (comChoice == 3)
            {
                Result = result.Win;
            }
        } else if (playerChoice == 2)
        {
            if (comChoice == 1)
            {
                Result = result.Win;
            }
            else if (comChoice == 3)
            {
                Result = result.Lose;
            }
        } else if (playerChoice == 3)
        {
            if (comChoice == 1)
            {
                Result = result.Lose;
            }
            else if (comChoice == 2)
            {
                Result = result.Win;
            }
        }
        OnResultCallBack();
    }

    private void DisplayComChoice(int _comChoice)
    {
        for (var i = 1; i<4; i++)
        {
            if (i == _comChoice)
            {
                comChoiceDis[i-1].SetActive(true);
            } else
            {
                comChoiceDis[i - 1].SetActive(false);
            }
        }
        ComChoiceRandom.SetActive(false);
    }

    private void DisplayPlayerChoice(int _PlayerChoice)
    {
        for (var i = 1; i < 4; i++)
        {
            if (i == _PlayerChoice)
            {
                PlayerChoice[i - 1].SetActive(true);
            }
            else
            {
                PlayerChoice[i - 1].SetActive(false);
            }
        }
    }

    private void OnResultCallBack()
    {

        switch (Result)
        {
            case result.Draw:
                // A draw pays back only the stake taken in Play, so the net change is zero.
                myGem = myGem + gemBet;
                myCoin = myCoin + coinBet;
                resultText.text = "DRAW";
                saveCurrency();
                break;
            case result.Win:
                if (!isDouble)
                {
                    // The payout includes the returned stake, so the text shows the net gain: 10
                    // gems staked, 20 paid back, net +10.
                    myGem = myGem + (gemBet * 2);
                    myCoin = myCoin + (coinBet * 2);
                    resultText.text = "YOU " + Result.ToString() + " " + gemBet + " Gems &" + coinBet + " Coins";
                }
                else
                {
                    // Doubled, three times the stake is paid back: 10 gems staked gives 30, a net
                    // gain of 20, the figure shown.
                    myGem = myGem + (gemBet * 3);
                    myCoin = myCoin + (coinBet * 3);
                    resultText.text = "YOU " + Result.ToString() + " " + gemBet * 2 + " Gems &" + coinBet * 2 + " Coins";
                }
                saveCurrency();
                break;
            case result.Lose:
                // The stake was already taken in Play, so a loss pays nothing and saveCurrency is
                // not called.
                resultText.text = "YOU " + Result.ToString() + " " + gemBet + " Gems &" + coinBet + " Coins";
                Debug.Log("you lose");
                break;
        }

        ResetBtn.SetActive(true);
    }

    /// <summary>
    /// Moves the balances paid this round into the player's gems and coins.
    /// </summary>
    void saveCurrency()
    {
        ConfigManager.instance.Gem += myGem;
        ConfigManager.instance.Gold += myCoin;
        // Zeroed so the next round's payout starts from nothing.
        myGem = 0;
        myCoin = 0;
    }
    
    public void DoubleRewardBet()
    {
        // Only stored here; it takes effect when a win is settled, and OnResetPlay clears it.
        isDouble = true;
        doubleRewardBtn.SetActive(false);
        doubleRewardText.SetActive(true);
    }
   

}
