using UnityEngine;

public class Tips : MonoBehaviour
{
    public string text;
    public void trigger()
    {
        // Every capital N becomes a line break, so the tip text cannot show a literal N.
        string t = text.Replace("N", "\n");
        //弹出
        UIManager.instance.OpenPopoverView(t, null);
    }
}
