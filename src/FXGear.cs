/*
 * Turns the object about z by gearSpeed degrees every fixed step, adding to its rotation, in the
 * direction chosen by rotateDri.
 */
using UnityEngine;

public class FXGear : MonoBehaviour
{
    public float gearSpeed;
    [SerializeField] private bool rotateDri;
    private void FixedUpdate() {
        GearRotate();
    }
    private void GearRotate(){
        if(rotateDri)
            transform.Rotate(Vector3.forward * gearSpeed);
        else
            transform.Rotate(-Vector3.forward * gearSpeed);
    }
}
