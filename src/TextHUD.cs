/*
 * Shows a floating text label whose behaviour depends on its TextKind. The up and down kinds fire
 * an animator trigger once at Start and use fixed colours and data. The normal kind disables the
 * animator and copies data and textColor to the label every frame. OnAnimEnd destroys the object
 * when it is called.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 飘字类型
/// </summary>
public enum TextKind
{
    normal,
    /// <summary>
    /// lasting shares normal's value, so it behaves exactly like normal in every check.
    /// </summary>
    lasting = normal,
    up,
    down
}

public class TextHUD : MonoBehaviour
{
    public TextKind kind;

    public Color textColor;

    public string data;

    [SerializeField]
    private Color[] upAndDownColor;

    [SerializeField]
    private Text hudtext;

    [SerializeField]
    private Image hudImage;

    void Start()
    {
        if (kind == TextKind.up)
        {
            GetComponent<Animator>().SetTrigger("up");
            // upAndDownColor needs at least two entries: index 0 is used for up and index 1 for
            // down.
            hudtext.color = upAndDownColor[0];
            hudImage.color = upAndDownColor[0];
            hudtext.text = data;
        }
        else if (kind == TextKind.down)
        {
            GetComponent<Animator>().SetTrigger("down");
            hudtext.color = upAndDownColor[1];
            hudImage.color = upAndDownColor[1];
            hudtext.text = data;
        }
        else
        {
            GetComponent<Animator>().enabled = false;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            transform.position = new Vector3(0, 0);
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            transform.position = new Vector3(1080, 1080);
        }
        if (kind == TextKind.normal)
        {
            hudtext.color = textColor;
            hudtext.text = data;
        }
    }

    public void OnAnimEnd()
    {
        Destroy(gameObject);
    }
}
