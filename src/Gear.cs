/*
 * Runs one production gear whose stats live in the GearData struct data, which the wrapper
 * properties edit in place. Assigning _data swaps in new stats, resets wear, value and total cost,
 * and recolors by kind. While GameMode is on, wear grows every five seconds until it passes
 * eroValue. The gear then reports its totals, becomes GameManager.EmptyGear and keeps its old
 * stats for Onvideo. Rotation follows the shared GameManager angle, and clicks open Detail through
 * UIManager.
 */
using UnityEngine;


[System.Serializable]

public class Gear : MonoBehaviour
{

    public GearData data;
    public float ero{
        get{
            return data.ero;
        }
        set
        {
            data.ero=value;
        }
    }
    
    public float gearValue
    {
        get{
            return data.gearValue;
        }
        set{
            data.gearValue = value;
        }
    }
    
    /// <summary>
    /// Maps onto GearData.GearCost, the running total, not the monthly gearCost field.
    /// </summary>
    public float gearCost
    {
        get{
            return data.GearCost;
        }
        set{
            data.GearCost = value;
        }
    }

    [SerializeField] private float eroValue ;
    
    [SerializeField] private Color[] colors;
    
    public GearData _data
    {
        get
        {
            return data;
        }
        set
        {
           
            MyVal.Restart();
            data = value;
            ero = 0;
            gearValue = 0;
            gearCost = 0;
            // The kind's enum value indexes colors, so colors needs an entry for every EGearKind
            // value.
            TM.color = colors[data.gearKind.GetHashCode()];
            GetComponent<SpriteRenderer>().material.SetColor("_MainColor", colors[data.gearKind.GetHashCode()]);
        }
    }
    
    [SerializeField] private bool rotateDri = false;

    [SerializeField] private TextMesh TM;


    private TimeVal MyVal;
    private bool canRotate;
    private float oriAngle;


    
    private void Awake()
    {
        GetComponent<SpriteRenderer>().material.SetColor("_MainColor", colors[_data.gearKind.GetHashCode()]);
        canRotate = true;
        oriAngle = transform.rotation.eulerAngles.z;
        MyVal = new TimeVal(0);
    }

    GearData gearDataTmp;





    private void FixedUpdate()
    {   
        

        TM.text= data.gearLevel.ToString();
        TM.color = colors[data.gearKind.GetHashCode()];
        
        if (GameManager.canProdure && data.gearKind!=EGearKind.Empty)
        {
            if (GameManager.instance.GameMode)
            {
                if (ero > eroValue)
                {
                    string text = string.Format("‘{0}’已损坏\n但这并不是问题，只需再次更换就好\n您在该零件上耗费了 {1} 的财富\n该零件总共为您创造了 {2} 的价值\n您总共榨取了 {3} 的财富",
                        data.gearName, gearCost, gearValue, gearValue - gearCost);

                    // The old stats are kept so the popover's repair option can restore them
                    // through Onvideo.
                    gearDataTmp = data;
         
                    UIManager.instance.OpenPopoverView(text,"修复零件","修复齿轮", Onvideo);
                    _data = GameManager.instance.EmptyGear;
                    
                    canRotate = false;
 
                }
                else if (MyVal.Now() > 5)
                {
                    // Integer Random.Range excludes its upper bound, so each tick adds 0 or 1
                    // wear.
                    ero += UnityEngine.Random.Range(0, 2);
                    MyVal.Restart();
                }
                else
                {
                    canRotate = true;
                }
            }
            
            else
            {
                // Outside GameMode wear does not grow, and rotation resumes only once wear is
                // below eroValue.
                if (ero < eroValue)
                {
                    canRotate = true;
                }
               
            }

            if (canRotate == true)
            {
                GearRotate();
            }
        }
    }
    
    private void GearRotate()
    {
        // The angle is absolute, the starting angle plus or minus the shared angle, so all gears
        // stay in step.
        transform.rotation = Quaternion.Euler(0, 0,oriAngle+ ((rotateDri ? 1 : -1)) * GameManager.instance.angle);
    }

    private void OnMouseDown()
    {   
        if(UIManager.instance.IsTouchedUI==false)
        {   
            MusicManager.instance.Play("齿轮声");
            UIManager.instance.CheckDetail(this);
        }
    }

    public float GetValue(int level)
    {
        int design = 0;
        int develop = 0;
        int opeare = 0;

        foreach (var gear in GameManager.instance.gameGears)
        {
            if (gear.data.gearKind == EGearKind.design)
            {
                design += gear.data.gearLevel;
            }
            else if (gear.data.gearKind == EGearKind.develop)
            {
                develop += gear.data.gearLevel;
            }
            else if (gear.data.gearKind == EGearKind.opeare)
            {
                opeare += gear.data.gearLevel;
            }
        }
        
        // Returns this gear's share of the summed design, develop and operate levels, times level.
        // For example, level 2 out of a total of 10 with an argument of 100 gives 20.
        return ((float)data.gearLevel / (design + develop + opeare)) * level;
    }

    /// <summary>
    /// Going through the _data setter restores kind and level, but wear, value and total cost
    /// restart at zero.
    /// </summary>
    public void Onvideo()
    {
         _data = gearDataTmp;
       
    }
}
