using UnityEngine;

/// <summary>
/// 货物：等级即售价
/// </summary>
public class Cargo : MonoBehaviour
{
    public int level;
}
