/// <summary>
/// Holds one gear's stats as a value type, so each assignment copies it. gearCost is the monthly
/// cost set by the constructor and raised by upgrades. GearCost is a separate running total that
/// starts at zero and that Gear exposes as gearCost. ToString gives kind and level, fixed text for
/// Empty and an empty string otherwise.
/// </summary>
[System.Serializable]
public struct GearData
{
    public int gearLevel;

    public EGearKind gearKind;

    public string gearName;

    public float gearCost;

    public float ero;

    public float gearValue;

    public float GearCost;

    public GearData(string Name,EGearKind kind, int level,float cost)
    {
        
        gearName=Name;
        gearKind=kind;
        gearLevel=level;
        gearCost = cost;
        ero=0;
        gearValue = 0;
        GearCost = 0;
    }

    

    public override string ToString()
    {
        switch (gearKind)
        {
            
            case EGearKind.design :
                return "设计 "+gearLevel.ToString()+"级";
            case EGearKind.develop :
                return "开发 "+gearLevel.ToString()+"级";
            case EGearKind.opeare :
                return "市场 "+gearLevel.ToString()+"级";
            case EGearKind.Empty :
                return "未开发";
            default:
                return "";
        }
    }
}
