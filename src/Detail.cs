/*
 * Drives the gear inspection panel. Every fixed step it relabels the buttons and fills the text
 * fields, either from the inspected Gear's live stats or from a market candidate staged in
 * currentData. Its button handlers replace, maintain or upgrade the gear or the market, charging
 * GameManager wealth. When funds are short, a handler records its action in adskind and opens a
 * popover whose reward option calls OnVideo, which grants that action for free. The Replace and
 * IsCheck animator flags hold the panel state that all of these read.
 */
using UnityEngine;
using UnityEngine.UI;
public class Detail : MonoBehaviour
{

    public Gear currentGear;
    public GearData currentData;
    [SerializeField] private Text gearName;
    [SerializeField] private Text ero;
    [SerializeField] private Text ability;
    [SerializeField] private Text Cost;
    [SerializeField] private Text Value;
    [SerializeField] private Text histortCost;
    [SerializeField] private Text levelUpCost;
    [SerializeField] private Text retainCost;
    [SerializeField] private Text replace;
    [SerializeField] private Text levelUp;
    
    [SerializeField] private GameObject Market;
    private Animator marketAnim;
    private Animator myAnim;

    /// <summary>
    /// ADS wraps OnVideo for the popovers, and adskind tells OnVideo which of levelUp, replace or
    /// retain to grant.
    /// </summary>
    private UIManager.Confirm ADS;
    private string adskind;
    Transform selectedTmp;

    private void Awake()
    {
        ADS = new UIManager.Confirm(OnVideo);
        myAnim = GetComponent<Animator>();
        marketAnim = Market.GetComponent<Animator>();
        currentData = new GearData();
    }

    private void FixedUpdate()
    {
        UpdateData();
    }

    private void UpdateData()
    {   
        // In Replace mode, a staged candidate labels the button add or replace depending on
        // whether the slot is empty, and with nothing staged it reads back. Outside Replace mode
        // it reads add only for a staged candidate over an empty slot.
        if(myAnim.GetBool("Replace"))
        { 
            if(currentData.gearName!=null)
            { 
                if(currentGear.data.gearKind == EGearKind.Empty)
                replace.text = "添加";
                else
                replace.text = "更换";
            }
            else 
                replace.text = "返回";
        }
        else
        {
            if(currentData.gearName!=null && currentGear.data.gearKind == EGearKind.Empty)
                replace.text = "添加";
            else
                replace.text = "更换";
        }
        

        if(myAnim.GetBool("Replace"))
            levelUp.text = "升级\n商店";
        else
            levelUp.text = "升级";   


        // A null gearName means nothing is staged, so the gear's own wear, value and history are
        // shown. Otherwise the candidate's stats and replacement cost are shown and the other
        // fields are blanked.
        if(myAnim.GetBool("IsCheck") && currentGear != null)
        {   if(currentData.gearName == null)
            {    
                Debug.Log("fs");
                gearName.text = currentGear._data.gearName;
                ero.text = "齿轮磨损："+currentGear.ero.ToString();
                ability.text = "能力："+currentGear._data.ToString();
                Cost.text="月开销："+GameManager.FormatNumber(currentGear._data.gearCost,false);
                Value.text="创造价值："+GameManager.FormatNumber(currentGear.gearValue,false);
                histortCost.text = "历史消耗："+GameManager.FormatNumber(currentGear.gearCost,false);
                levelUpCost.text = "升级消耗："+GameManager.FormatNumber(GameManager.LevelUpCost(currentGear.data.gearLevel),false);
                retainCost.text = "保养消耗："+GameManager.FormatNumber(GameManager.RetainCost(currentGear.data.gearLevel),false);
               
            }
            else
            {   
       
                gearName.text = currentData.gearName;
                ero.text = "";
                ability.text = "能力："+currentData.ToString();
                Cost.text="月开销："+GameManager.FormatNumber(currentData.gearCost,false);
                levelUpCost.text = "更换成本："+GameManager.FormatNumber(GameManager.LevelUpCost(currentData.gearLevel),false);
                Value.text ="";
                histortCost.text ="";
                retainCost.text = "";
            }
        }
        else
        {
            // Leaving the check state also closes the market panel.
            marketAnim.SetBool("Start",false);
        }
    }

    public void Replace()
    {   
        MusicManager.instance.Play("点击");
        Transform selected = UIManager.instance.MarketPanel.GetComponent<MarketView>().selected;
        if(currentData.gearName != null)
        {   

            // Buying costs LevelUpCost at the candidate's level. Wealth exactly equal to the cost
            // still passes and leaves zero.
            if(GameManager.instance.wealth - GameManager.LevelUpCost(currentData.gearLevel) < 0)
            {
                Debug.Log("????????"+currentData.gearName);
                adskind = "replace";
                UIManager.instance.OpenPopoverView("资金不足\n\n可向神秘力量请求帮助","免除花费","免资金",ADS);
                // Returning here leaves the animator flags and the staged candidate untouched, so
                // the market stays open.
                return;
            }
            else
            {
                // The purchase needs a selected market tile. Assigning through _data also resets
                // the gear's wear, value and total cost.
                if (selected != null)
                {
                    
                    selected.GetComponent<GoodsView>().IsSaled = true;
                    
                    GameManager.instance.wealth -= GameManager.LevelUpCost(currentData.gearLevel);

                    currentGear._data = currentData;
                    
                    
                }
            }
        }
        // Every path reaching here toggles both the market panel and the Replace flag, so this one
        // handler opens and closes the market.
        UIManager.instance.MarketPanel.GetComponent<MarketView>().selected = null;
        marketAnim.SetBool("Start",!marketAnim.GetBool("Start"));
        if(myAnim.GetBool("Replace"))
        {
            myAnim.SetBool("Replace",false);
        }
        else
        {    
            UIManager.instance.MarketPanel.GetComponent<MarketView>().selected = null;
    
            currentData = new GearData();
           myAnim.SetBool("Replace",true);  
  
        }
        currentData = new GearData();
    }

    public void Retain()
    {
        MusicManager.instance.Play("点击");
        // Maintenance is refused once wear is zero or below.
        if (currentGear.ero <= 0)
        {
            
            UIManager.instance.OpenPopoverView("已为最佳状态，请随意使用\n\n点击左上角开启奋斗者模式可以加快生产效率", null);
            return;
        }
  
        if (GameManager.instance.wealth < GameManager.RetainCost(currentGear.data.gearLevel))
        {
            adskind = "retain";
            UIManager.instance.OpenPopoverView("资金不足\n\n可向神秘力量请求帮助","免除花费","免资金",ADS);
        
        }
        else
        {
            // Each paid maintenance removes one wear point, so wear 3 takes three payments of
            // RetainCost at the gear's level.
            GameManager.instance.wealth -= GameManager.RetainCost(currentGear.data.gearLevel);

            currentGear.ero -= 1;
        }
    }

    public void LevelUp()
    {   
        MusicManager.instance.Play("点击");
        // Outside Replace mode the inspected gear is upgraded; inside it, the shared market level
        // is.
        if (!myAnim.GetBool("Replace"))
        {
            if (GameManager.instance.wealth < GameManager.LevelUpCost(currentGear.data.gearLevel))
            {
                adskind = "levelUp";
                UIManager.instance.OpenPopoverView("资金不足\n\n可向神秘力量请求帮助","免除花费","免资金",ADS);
            }
            else if (currentGear.data.gearKind != EGearKind.Empty)
            {
                // The cost increase and the charge both use the level before the increment, so
                // moving the increment up would price each upgrade one level higher. An Empty gear
                // is neither charged nor upgraded, and no popover opens.
                currentGear.data.gearCost += GameManager.CostUpdateWhenUpdate(currentGear.data.gearLevel);
                GameManager.instance.wealth -= GameManager.LevelUpCost(currentGear.data.gearLevel);
                currentGear.data.gearLevel += 1;
            }
        }
        else
        {
            if (GameManager.instance.wealth < GameManager.MarketLevelUp(GameManager.instance.gameData.MarketLevel))
            {
                adskind = "levelUp";
                UIManager.instance.OpenPopoverView("资金不足\n\n可向神秘力量请求帮助","免除花费","免资金",ADS);
            }
            else
            {
                GameManager.instance.wealth -= GameManager.MarketLevelUp(GameManager.instance.gameData.MarketLevel);
                GameManager.instance.gameData.MarketLevel += 1;
            }
        }
    }
    

    /// <summary>
    /// Grants the pending action with no wealth change. The levelUp branch reads the Replace flag
    /// at callback time, not when the popover opened.
    /// </summary>
    public void OnVideo()
    {
        switch (adskind)
        {
            case "levelUp":
                if (!myAnim.GetBool("Replace"))
                {
                    currentGear.data.gearCost += GameManager.CostUpdateWhenUpdate(currentGear.data.gearLevel);
                    currentGear.data.gearLevel += 1;
                }
                else
                {
                    GameManager.instance.gameData.MarketLevel += 1;
                }
                break;
            
            // Unlike Replace, this applies the candidate without needing a selected tile and
            // leaves the animator flags unchanged.
            case "replace":
            {
       
                Transform selected = UIManager.instance.MarketPanel.GetComponent<MarketView>().selected;
                if (selected != null)
                {
                 
                    selected.GetComponent<GoodsView>().IsSaled = true;
                }

                currentGear._data = currentData;
                currentData = new GearData();
                
                UIManager.instance.MarketPanel.GetComponent<MarketView>().selected = null;
            }
                break;
            case "retain":
                currentGear.ero -= 1;
                break;
        }
    }
}
