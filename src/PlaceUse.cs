/*
 * Base for purchasable spots: finds the player's score on Start, and while active, holding E calls
 * Buy. Subclasses set active and show the prompt on entry; leaving clears it and hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlaceUse : MonoBehaviour
{
    [SerializeField] public GameObject buyUI = null;
    [SerializeField] public int price = 0;
    [SerializeField] public string thing = "thing";
    public bool active = false;

    public PlayerScore playerScore;

    void Start()
    {
        playerScore = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScore>();
    }

    public virtual void OnTriggerEnter2D(Collider2D collision) {
        
    }

    private void OnTriggerExit2D(Collider2D collision) {
        // Only the player leaving clears active.
        if(collision.gameObject.CompareTag("Player")){
            active = false;
            buyUI.GetComponentInChildren<Animator>().Play("Deactive");

            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey is true every frame the key is held, so Buy repeats until the spot is removed.
        if(active && Input.GetKey(KeyCode.E)){
            Buy();
        }
    }

    public virtual void Buy(){

    }
}
