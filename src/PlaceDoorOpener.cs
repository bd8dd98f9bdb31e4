/*
 * A purchasable spot that, once the player pays its price, destroys every object in toDelete and
 * then itself; entering it shows the open prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlaceDoorOpener : PlaceUse
{
    [SerializeField] private GameObject[] toDelete = null;

    public override void Buy(){
        base.Buy();
        if(!playerScore.Buy(price)){
            return;
        }
        // An empty or null list just skips to removing the spot.
        if(toDelete != null){
            for(int i = 0; i < toDelete.Length; i++){
                Destroy(toDelete[i]);
            }
        }
        
        // Removing the spot also ends repeat purchases while E stays held.
        Destroy(gameObject);
    }

    public override void OnTriggerEnter2D(Collider2D collision) {
        base.OnTriggerEnter2D(collision);

        // Only the player entering sets active and is shown the prompt.
        if(collision.gameObject.CompareTag("Player")){
            active = true;
            buyUI.GetComponentInChildren<Text>().text = "Press E to open " + thing + " for " + price.ToString();
            buyUI.GetComponentInChildren<Animator>().Play("Active");

            
        }
    }

}
