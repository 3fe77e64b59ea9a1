/*
 * Shows the market's gear in slot transforms and handles the market refresh buttons. Awake
 * collects children tagged goods into the slot list. Every FixedUpdate then shows the refresh
 * countdown, copies GameManager's market gear into each slot's GoodsView by index, and sends the
 * selected slot's gear to UIManager. Slot i always pairs with gear i, so child order decides which
 * gear each slot shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MarketView : MonoBehaviour
{
    /// <summary>
    /// 选中的商品
    /// </summary>
    [HideInInspector]public Transform selected;

    #region
    /// <summary>
    /// 当前选中的装备
    /// </summary>
    public GearData selectedGear 
    {
        // Finds the index of selected in goods and returns the gear at that same index. With no
        // selection or no match it returns a fresh empty GearData.
        get
        {
            GearData temp = new GearData();
            for(int i = 0; i < goods.Count; i++)
            {
                //判断物体是否重合
                if(selected == goods[i])
                {
                    temp = marketGears[i];
                }
            }
            //返回
            return temp;
        }
    }
    #endregion

    #region 生成的装备列表
    /// <summary>
    /// 从game manager 那儿过来的装备列表
    /// </summary>
    [SerializeField]
    private List<GearData> marketGears;
    #endregion

    #region 显示的组件
    //商品摆位
    [SerializeField]
    List<Transform> goods;
    #endregion

    #region 等待
    /// <summary>
    /// 刷新市场时间
    /// </summary>
    [SerializeField]
    Text updateTime;
    #endregion

    #region 初始化
    private void Awake()
    {
        foreach(Transform child in transform)
        {
            if(child.CompareTag("goods"))
            {
                goods.Add(child);
            }
        }        
    }
    #endregion

    #region 逻辑处理
    private void FixedUpdate()
    {
        //显示时间
        if(GameManager.instance.MarketUpdateTime>0)
        {
            updateTime.text = GameManager.FormatNumber(GameManager.instance.MarketUpdateTime,
                true);
        }
        else
        {
            updateTime.text = "可刷新";
        }      
        Display();
    }

    void Display()
    {
        marketGears = GameManager.instance.marketGears;
        //装载
        for(int i = 0; i < goods.Count; i++)
        {
            // Slots beyond the gear count get an empty GearData. For example, 5 slots and 3 gears
            // leave slots 3 and 4 empty.
            if(marketGears.Count>i)
            {
                goods[i].GetComponent<GoodsView>().mydata = marketGears[i];
            }
            else
            {
                goods[i].GetComponent<GoodsView>().mydata = new GearData();
            }
        }
        //更新选中装备
        UIManager.instance.ChangeGear(selectedGear);
    }
    #endregion

    #region 按钮
    /// <summary>
    /// 刷新市场
    /// </summary>
    public void UpdataMarket()
    {
        MusicManager.instance.Play("点击");
        //判断能否刷新
        if(GameManager.instance.MarketUpdateTime<0)
        {
            GameManager.instance.UpdateMarket();
            foreach (Transform child in goods)
            {
                child.GetComponent<GoodsView>().IsSaled = false;
            }
        }
    }

    public void UpdateMarketWithADS()
    {
        MusicManager.instance.Play("点击");
        UIManager.instance.OpenPopoverView("神秘力量介入,免除花费",
           "观看", "免资金", Onvideo);
    }

    public void Onvideo()
    {
        // Restarts the countdown from the full market time before refreshing. The plain refresh
        // instead requires the countdown to have run out.
        GameManager.instance.MarketUpdateTime = GameManager.instance.marketTime;
        
        GameManager.instance.UpdateMarket();
        
        
        foreach (Transform child in goods)
        {
            child.GetComponent<GoodsView>().IsSaled = false;
        }
        
        
    }
    #endregion
}
