/*
 * Clicks on this collider that are not over UI go to UIManager.TouchEmpty.
 */
using UnityEngine;

public class Empty : MonoBehaviour
{
    private void OnMouseDown()
    {
        if(UIManager.instance.IsTouchedUI==false)
            UIManager.instance.TouchEmpty();
    }
}
