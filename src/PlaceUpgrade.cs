/*
 * A purchasable spot that, once paid, turns toActivate on and toDeactivate off and removes itself;
 * entering it shows the buy prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlaceUpgrade : PlaceUse
{
    [SerializeField] private GameObject toActivate = null;
    [SerializeField] private GameObject toDeactivate = null;

    public override void Buy(){
        base.Buy();
        // A failed payment leaves score and objects unchanged, and the attempt repeats each frame
        // E is held.
        if(!playerScore.Buy(price)){
            return;
        }

        toActivate.SetActive(true);
        toDeactivate.SetActive(false);
        Destroy(gameObject);
    }

    public override void OnTriggerEnter2D(Collider2D collision) {
        base.OnTriggerEnter2D(collision);

        if(collision.gameObject.CompareTag("Player")){
            active = true;
            buyUI.GetComponentInChildren<Text>().text = "Press E to buy " + thing + " for " + price.ToString();
            buyUI.GetComponentInChildren<Animator>().Play("Active");

            
        }
    }

}
