/*
 * Scales the object between Min and Max with SmoothStep over two seconds after trigger changes,
 * growing while true and shrinking while false. FXEnd is raised on every frame the scale is within
 * 0.1 of Max.
 */
using UnityEngine;

using System;
public class FX : MonoBehaviour
{
    [SerializeField] private float Max;
    [SerializeField] private float Min;
    [SerializeField] private bool _trigger;
    public bool trigger
    {
        get{
            return _trigger;
        }
        set{
            // The timer restarts only on a real change, or on every set while SaveManager.gameOver
            // is true.
            if(_trigger != value ||SaveManager.gameOver){
                _trigger = value;
                startTime = Time.time;
            }
        }
    }
    
    public static event EventHandler FXEnd;
    private float duration = 2f;
    /// <summary>
    /// Starting at -2 makes t at least 1 from the first frame, so the clamped SmoothStep shows the
    /// end value at once.
    /// </summary>
    private float startTime = -2f;
    public void Update()
    {
        float t = (Time.time - startTime) / duration;
        
        float currentScale = 0;

        if (trigger)
        {
            currentScale = Mathf.SmoothStep(Min, Max, t);
        }
        else
        {
            currentScale = Mathf.SmoothStep(Max, Min,t);
        }
       
        if(Max - currentScale <= 0.1f)
            FXEnd(this,EventArgs.Empty);
       
        transform.localScale = new Vector3(currentScale, currentScale, currentScale);
    }
}
