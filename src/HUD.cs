/*
 * Keeps one floating label per anchor Transform. ChangeHUD creates or updates labels. Update drops
 * pairs whose anchor or label was destroyed and moves each label onto its anchor every frame.
 * Lasting labels sit under LastingParent at the anchor's screen point. Other labels sit under
 * DisappearParent at the raw position and are rebuilt on every change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UIElements;

public class HUD : MonoBehaviour
{
    public static HUD instance;
    [SerializeField] private Dictionary<Transform, TextHUD> texts;
    [SerializeField] private GameObject HUDText;

    public Transform LastingParent;
    public Transform DisappearParent;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        texts = new Dictionary<Transform, TextHUD>();
    }

    public void ChangeHUD(Transform tr, string text,TextKind kind)
    {
        // For an existing anchor the stored kind decides what happens; the kind argument only
        // matters when a label is created.
        if (texts.ContainsKey(tr) == false)
        {
            var temptex = Instantiate(HUDText);
      
            if (kind == TextKind.lasting)
            {
                temptex.transform.parent = LastingParent;
                temptex.transform.position = Camera.main.WorldToScreenPoint(tr.position);
            }
            else
            {
                temptex.transform.parent = DisappearParent;
                temptex.transform.position = tr.position;
            }
                
            TextHUD hud = temptex.GetComponent<TextHUD>();
            hud.data = text;
            hud.kind = kind;
            texts.Add(tr, hud);
        }
        else
        {
            var hud = texts[tr];
            if (hud.kind == TextKind.lasting)
            {
                hud.data = text;
            }
            else
            {
                // A destroyed label tests false, so nothing happens and Update removes the entry.
                // Otherwise the label is destroyed and the call recurses to build a fresh one.
                if (hud)
                {  
                    if(hud.gameObject)
                        Destroy(hud.gameObject);
                    
                    texts.Remove(tr);
                    ChangeHUD(tr,text,kind);
                }
            }
        }
    }

    public void SetColor(Transform tr,Color color)
    {
        if(texts.ContainsKey(tr)) texts[tr].textColor = color;
    }

    private void Update()
    {
        // Iterating a copy lets entries be removed inside the loop.
        foreach (var kp in texts.ToList())
        {
            if (kp.Key == null)
            {
                texts.Remove(kp.Key);
                Destroy(kp.Value.gameObject);
            }
            else if (kp.Value == null)
            {
                texts.Remove(kp.Key);
            }
        }
        
        
            foreach (var pair in texts)
            {   
                if(pair.Value.kind == TextKind.lasting)                
                    pair.Value.transform.position = Camera.main.WorldToScreenPoint(pair.Key.position);
                else
                {
                    pair.Value.transform.position = pair.Key.position;
                }
                    
            }
        
    }

    /// <summary>
    /// The disappearing labels are shown and hidden along with this component.
    /// </summary>
    private void OnEnable()
    {
        DisappearParent.gameObject.SetActive(true);
    }

    private void OnDisable()
    {
        DisappearParent.gameObject.SetActive(false);
    }
}
