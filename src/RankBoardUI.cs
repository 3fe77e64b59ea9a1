/*
 * Holds three Text references for name, rank and score, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
public class RankBoardUI : MonoBehaviour
{
    public Text name;
    public Text rank;
    public Text score;
}
