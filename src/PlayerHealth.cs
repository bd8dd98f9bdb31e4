using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    [SerializeField] private int defaultHealth;
    [SerializeField] private int currentHealth;

    [SerializeField] private Slider healthBar;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = defaultHealth;
    }

    // Update is called once per frame
    void Update()
    {
        // defaultHealth must not be zero, or the bar gets an invalid value from dividing by zero.
        healthBar.value = (float)currentHealth / defaultHealth;
    }

    public void TakeDamagePlayer(int DMG){
        currentHealth -= DMG;

        if(currentHealth <= 0){
            Death();
        }
    }

    private void Death(){
        // Death reloads the current scene, which resets the run.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

}
