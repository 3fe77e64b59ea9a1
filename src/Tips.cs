using UnityEngine;

public class Tips : MonoBehaviour
{
    public string text;
    public void trigger()
    {
        // Every capital N becomes a line break, so the tip text cannot show a literal N.
        //弹出
        UIManager.instance.OpenPopoverView(text.Replace("N", "\n"), null);
    }
}
