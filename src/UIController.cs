using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main canvas: sets up its screens and shows money, subscribers and prestige.
/// </summary>
public class UIController : MonoBehaviour
{
    private static UIController instance;
    public static UIController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<UIController>();
            }
            return instance;
        }
    }

    public Text moneyText;
    public Text subscribersText;
    public Text prestigeText;

    private float lastPrestige = 0;

    /// <summary>
    /// Initializes every screen below, inactive ones too.
    /// </summary>
    void Awake()
    {
        foreach (GameScreen screen in GetComponentsInChildren<GameScreen>(true))
        {
            screen.Initialize();
        }
    }

    void Update()
    {
        UpdateMoney();
    }

    /// <summary>
    /// Shows the balance and the channel's subscribers, summed over its videos.
    /// </summary>
    public void UpdateMoney()
    {
        moneyText.text = LANRIDOR.GameManager.Instance.Money.ToString();

        int subscribers = 0;
        foreach (Video video in VideoController.Instance.videos)
        {
            subscribers += video.subscribers;
        }
        subscribersText.text = subscribers.ToString();
    }

    /// <summary>
    /// Shows the player's prestige and returns how much it rose since the last call.
    /// </summary>
    public float UpdatePrestige()
    {
        float prestige = Player.Instance.GetAbility<MakeVideoAbility>().CalculatePrestige();
        prestigeText.text = prestige.ToString();

        float rise = prestige - lastPrestige;
        lastPrestige = prestige;
        return rise;
    }
}
