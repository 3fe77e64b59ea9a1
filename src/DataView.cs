/*
 * Refreshes the status bar every frame from GameManager: wealth, real income, cargo count, play
 * mode and in-game date. The panel's gameOver animation follows SaveManager.start. HudDisplay
 * sends a number to one of three HUD anchors, and Detail opens a popover with the expected income
 * and expenses.
 */
using UnityEngine;
using UnityEngine.UI;
public class DataView : MonoBehaviour
{
   [SerializeField] private Text outcome;
   [SerializeField] private Text income;
   [SerializeField] private Text wealth;
   [SerializeField] private Text time;
   [SerializeField] private Text kucong;
   [SerializeField] private Transform incomePos;
   [SerializeField] private Transform outcomePos;
   [SerializeField] private Transform wealthPos;
   
   
   private void Update()
   {
       GetComponent<Animator>().SetBool("gameOver",!SaveManager.start);

        wealth.text = "财富：" + GameManager.FormatNumber(GameManager.instance.wealth,false);
        income.text = "月收入：" + GameManager.FormatNumber(GameManager.instance.IncomeTrue,false);
        // The field named outcome shows the stock count, Cargos.Count, under a stock label.
        outcome.text = "库存：" + GameManager.FormatNumber(GameManager.instance.Cargos.Count,false);

        kucong.text = GameManager.instance.GameMode ? "奋斗模式" : "摸鱼模式";
        
   
        // gameTime counts months from zero, so 14 reads as year 2, month 3. The day is the game
        // clock's ValTime restart counter.
        time.text = (GameManager.instance.gameData.gameTime / 12 + 1).ToString() + "年" +
                    (GameManager.instance.gameData.gameTime % 12 + 1).ToString()+"月"+GameManager.instance.GameVal.ValTime().ToString()+"日";
   }

   /// <summary>
   /// Any position other than the three keys below shows nothing.
   /// </summary>
   public void HudDisplay(string position,float number,TextKind kind)
   { 
       switch (position)
       {
           case "income":HUD.instance.ChangeHUD(incomePos,GameManager.FormatNumber(number,false),kind);
               break;
           case "outcome":HUD.instance.ChangeHUD(outcomePos,GameManager.FormatNumber(number,false),kind);
               break;
           case "wealth":HUD.instance.ChangeHUD(wealthPos,GameManager.FormatNumber(number,false),kind);
               break;
       }
       
   }

   public void Detail()
   {  
       MusicManager.instance.Play("点击");
       UIManager.instance.OpenPopoverView( "收入："+GameManager.FormatNumber(GameManager.instance._income,false) +
                                              "\n支出："+GameManager.FormatNumber(GameManager.instance._outcome,false)+"\n市场部分收入无法预估，故不包含其中", null);
   }
}
