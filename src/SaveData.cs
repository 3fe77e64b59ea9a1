/*
 * Serializable value type grouping three float fields and one GearData value.
 */
using UnityEngine;

[System.Serializable()]
public struct SaveData
{
    public float ero;
    public float gearValue;
    public float gearCost;

    public GearData data;
}
