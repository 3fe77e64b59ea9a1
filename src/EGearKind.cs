/// <summary>
/// 齿轮种类，顺序与颜色数组一致
/// </summary>
public enum EGearKind
{
    design,
    develop,
    opeare,
    Empty
}
