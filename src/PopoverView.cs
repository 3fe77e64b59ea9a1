/*
 * On enable, copies the ad flag into the animator. On disable, runs the confirm callback only for
 * non-ad popovers, then triggers the end animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopoverView : MonoBehaviour
{
    public bool ISADS;
    public Text text;

    public Animator Ads;

    public UIManager.Confirm con;

    public Text adsText;

    private void OnEnable()
    {
        Ads.SetBool("Ads", ISADS);
    }

    private void OnDisable()
    {
        if(con!=null&&!ISADS)
            con();
        Ads.SetTrigger("End");
    }  
}
