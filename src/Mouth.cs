/*
 * Opens and closes a pair of jaws while production runs, turning both halves around RotatePoint in
 * opposite directions by speed degrees per fixed step.
 */
using UnityEngine;


public class Mouth : MonoBehaviour
{
   [SerializeField] private Transform leftMouth;
   [SerializeField] private Transform rightMouth;
   [SerializeField] private Transform RotatePoint;
   [SerializeField] private float speed;
   [SerializeField] private int angle;
   [SerializeField] private bool Dri ;
   private void FixedUpdate() {
    if(GameManager.canProdure){
      // Euler z lies in 0 to 360, so swinging below zero reads near 360 and trips the second test.
      // With angle 30 the left half reverses at 30, then again after passing 0.
      if(leftMouth.localRotation.eulerAngles.z >= angle && 180d - leftMouth.localRotation.eulerAngles.z >=0)
         Dri = true;
      else if(leftMouth.localRotation.eulerAngles.z <= 0 || 180d - leftMouth.localRotation.eulerAngles.z<=0)
         Dri = false;
      leftMouth.RotateAround(RotatePoint.position,Vector3.forward,((Dri ? -1 : 1) )  * speed);
      rightMouth.RotateAround(RotatePoint.position,Vector3.forward,((Dri ? 1 : -1) ) * speed);
    }
   }
}
