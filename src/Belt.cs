/*
 * Each fixed step while GameManager.canProdure is set, moves every cargo in the static goods list
 * right by speed; GameManager adds new cargo to that list, and Awake empties it whenever a scene
 * is built.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 传送带：带上的货物即库存
/// </summary>
public class Belt : MonoBehaviour
{
    public static List<Cargo> goods = new List<Cargo>();
    [SerializeField] private float speed;

    private void Awake()
    {
        goods.Clear();
    }

    private void FixedUpdate()
    {
        if (GameManager.canProdure)
        {
            foreach (var cargo in goods)
                cargo.transform.position += new Vector3(speed, 0);
        }
    }
}
