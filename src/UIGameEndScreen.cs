/*
 * Fills in the end-of-level screen, computes the earnings and adds them to the saved cash. Start
 * wires next, restart and home to the base-class handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameEndScreen : UIBaseGamePlay
{     
    [SerializeField] private Image screenTittle;
    [SerializeField] private Button btn_Restart;
    [SerializeField] private Button btn_Home;
    [SerializeField] private Button btn_Next;

    [SerializeField] private Text valueLevelReward;
    [SerializeField] private Text valueTotalKills;
    [SerializeField] private Text valueHeadshotsKills;
    [SerializeField] private Text valueTotal;
    [SerializeField] private GameObject button;
    // Start is called before the first frame update
    void Start()
    {
        btn_Next.onClick.AddListener(OnNext);
        btn_Restart.onClick.AddListener(OnRestart);
        btn_Home.onClick.AddListener(OnHome);
    }
    public void SetScreenAttributes(Sprite title,bool isCompleted,int lvlreward,int totalKills,int headshotKills)
    {
        screenTittle.sprite = title;
        valueLevelReward.text = lvlreward.ToString();
        valueTotalKills.text = totalKills.ToString(); 
        valueHeadshotsKills.text = headshotKills.ToString();  
        // Each headshot pays 50 and each kill 10 on top of the level reward. A reward of 100 with
        // 5 kills, 2 of them headshots, gives 100 + 100 + 50 = 250.
        int totalEarnings = lvlreward + (headshotKills * 50) + (totalKills * 10);
        int totalCash = GameConfiguration.GetIntegerGameKeyValue(GameConfiguration.gameCashKey);
        // Each call adds the earnings to the saved cash again.
        totalCash = totalCash + totalEarnings;
        GameConfiguration.SetIntegerGameKeyValue(GameConfiguration.gameCashKey, totalCash);
        valueTotal.text = totalEarnings.ToString();
        // The button object is hidden for an unfinished level and is not shown again here.
        if(!isCompleted)
        {
            button.SetActive(false);
        }
    }
}
