/*
 * Shows one market offer. Each frame it prints the offer's label and tints the tile by kind, using
 * the selected palette when it is MarketView's selection. Once IsSaled is set, it shows the
 * sold-out text and saledColor instead. Select changes the shared selection that Detail reads when
 * buying.
 */
using UnityEngine;
using UnityEngine.UI;
public class GoodsView : MonoBehaviour
{
   [HideInInspector]public GearData mydata;
  [SerializeField] public MarketView MV;
  [SerializeField] public bool IsSaled;
   [SerializeField] private Text Des;
   [SerializeField] private Color saledColor;
   [SerializeField] private Color[] oriColor;
   [SerializeField] private Color[] selectedColor;


private void Update()
{
    if (IsSaled == false)
    {
        Des.text = mydata.ToString();
        if (MV.selected && MV.selected == this.transform)
        {
            GetComponent<Image>().color = selectedColor[mydata.gearKind.GetHashCode()];
        }
        else
        {
            GetComponent<Image>().color = oriColor[mydata.gearKind.GetHashCode()];
        }
    }
    else
    {
        Des.text = "售罄";
        GetComponent<Image>().color = saledColor;
    }
      
}

   /// <summary>
   /// Tapping the selected tile again clears it, so at most one tile is selected.
   /// </summary>
   public void Select()
   {   
       if(MV.selected == this.transform )
           MV.selected = null;
       else
           MV.selected = this.transform;
   }
}
