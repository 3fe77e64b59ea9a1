/*
 * Measures fixed-time intervals and counts restarts. Now gives seconds since beginTime, and End
 * compares that with endTime. Restart resets beginTime and bumps valTime, which starts at 1.
 */
using UnityEngine;

public class TimeVal : MonoBehaviour
{
        public float beginTime;
    
        public float endTime;
        
        public int valTime;
        public TimeVal(float endTime)
        {
            beginTime = Time.fixedTime;
            this.endTime = endTime;
            valTime = 1;
        }
        
        public void Restart()
        {
            valTime += 1;
            beginTime = Time.fixedTime;
        }
        
        public float Now()
        {
            return Time.fixedTime - beginTime;
        }
        
        public int ValTime()
        {
            return valTime;
        }

        public void ReSetTime()
        {
            valTime = 1;
        }

        /// <summary>
        /// Shifts beginTime by time minus the current fixed time. For example, beginTime 2 at fixed
        /// time 10 with SetTime(4) becomes -4, so Now() reads 14.
        /// </summary>
        public void SetTime(float time)
        {
            beginTime += (time - Time.fixedTime);
        }
        
        
        public void Stop()
        {
           
        }
        
        public bool End()
        {
            return Time.fixedTime - beginTime > endTime;
        }
}
