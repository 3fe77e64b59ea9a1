/*
 * Steps a ranking list one row per vertical swipe. The first finger's position is stored when it
 * goes down. On release, a vertical travel larger than dis moves the static index by one and
 * shifts the RectTransform's anchored y by dis the other way. RankBoard reads index as the first
 * entry to show.
 */
using UnityEngine;

public class CriculateScrollView : MonoBehaviour
{
   public static int index;

   public RectTransform tr;
   public float dis;
   public int MaxCount;

   public Vector2 touchPos;
    
   private void Awake() {
    tr = transform.GetComponent<RectTransform>();
   }
private void Update() {
        if(Input.touchCount == 0)
            return;

        if(Input.GetTouch(0).phase == TouchPhase.Began)
        {
            touchPos = Input.GetTouch(0).position;
        }
        
        if(Input.GetTouch(0).phase == TouchPhase.Ended)
        {   
            Debug.Log(Input.GetTouch(0).position.y - touchPos.y);
            // Upward travel past dis advances only while index is below Rank.Count - 1. The return
            // keeps one release from stepping twice.
            if(index < RankBoard.Rank.Count - 1)
            if(Input.GetTouch(0).position.y - touchPos.y>dis)
            {
                touchPos = Input.GetTouch(0).position;
                index++;
                tr.anchoredPosition = new Vector2(tr.anchoredPosition.x, tr.anchoredPosition.y - dis);
                return;
            }

            if(index > 0)
            if(Input.GetTouch(0).position.y - touchPos.y < -dis)
            {   
                touchPos = Input.GetTouch(0).position;
                index--;
                tr.anchoredPosition = new Vector2(tr.anchoredPosition.x, tr.anchoredPosition.y + dis);   
            }
        }
    }
}
