/*
 * When a Cargo-tagged collider leaves this trigger, GameManager.Account is credited by its level.
 * The cargo is then removed from Belt.goods if listed and destroyed.
 */
using UnityEngine;
public class Edge : MonoBehaviour
{
    private void OnTriggerExit2D(Collider2D other)
    {
       
        if (other.CompareTag("Cargo"))
        {   
            GameManager.instance.Account(other.GetComponent<Cargo>().level);
            if(Belt.goods.Contains(other.GetComponent<Cargo>()))
                Belt.goods.Remove(other.GetComponent<Cargo>());
            Destroy(other.gameObject);
          
        }
    }
}
