/*
 * Drives one enemy: each physics step it moves straight toward the Player-tagged object unless its
 * trigger already touches the player, where it instead hits the player's health on a cooldown.
 * Bullets lower its health; at zero or below it decrements the wave manager's alive count, pays
 * its score and removes itself. Its facing animation follows the direction to the player.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{

    bool nearPlayer = false;
    
    [Header("Health")]
    [SerializeField] private int defaultHealth;
    private PlayerScore playerScore;
    [SerializeField] private int scoreOnKill;
    private int currentHealth;
    /// <summary>
    /// Guards Death: Destroy takes effect at frame end, so two hits in one frame would otherwise
    /// count the kill twice.
    /// </summary>
    private bool isDeath = false;

    [Header("Moving")]
    private Transform playerTransform;
    [SerializeField] private float speed;
    private Rigidbody2D rb2D;
    private Vector3 currentDirection;
    private Animator animator;

    [Header("Hitting")]
    [SerializeField] private int DMG;
    private PlayerHealth playerHealth;
    [SerializeField] private float timeToAttack;
    /// <summary>
    /// Starts at zero, so the first hit lands on the first frame the enemy touches the player.
    /// </summary>
    private float currentAttackCooldown;

    private void Awake() {
        animator = GetComponent< Animator >();
        rb2D = GetComponent< Rigidbody2D >();
        playerScore = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScore>();
        playerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHealth>();
        playerTransform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        currentHealth = defaultHealth;
    }

    public void TakeDamageEnemy(int bulletDMG)
    {
        currentHealth -= bulletDMG;

        if(currentHealth <= 0 && !isDeath){
            isDeath = true;
            Death();
        }
    }

    private void Death(){
        WaveManager.instance.currentlyAlive--;
        playerScore.AddScore(scoreOnKill);
        Destroy(gameObject);
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("Player")){
            nearPlayer = true;
        }
    }
     private void OnTriggerExit2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("Player")){
            nearPlayer = false;
        }
    }

    private void FixedUpdate() {
        HuntPlayer();
    }

    // Update is called once per frame
    private void Update()
    {
        if(currentAttackCooldown <= Time.time && nearPlayer){
            playerHealth.TakeDamagePlayer(DMG);
            currentAttackCooldown = Time.time + timeToAttack;
        }
        currentDirection = (playerTransform.position - transform.position).normalized;

        Animation();
    }

    private void HuntPlayer(){

        // Clearing velocity each step keeps collisions from leaving the body drifting; motion
        // comes only from the position step below.
        rb2D.velocity = new Vector2(0,0);

        if(!nearPlayer){
           transform.position = Vector2.MoveTowards(transform.position, playerTransform.position, speed); 
        }
    }

    private void Animation()
    {

        // Since the direction is normalized, the larger component is at least about 0.707, so the
        // 0.1 thresholds fail only when the direction is zero.
        if(Mathf.Abs(currentDirection.x) > Mathf.Abs(currentDirection.y)){
            if(currentDirection.x >= 0.1f){
                animator.Play("EnemyRight");
            }
            if(currentDirection.x <= -0.1f){
                animator.Play("EnemyLeft");
            }
        } else {
            if(currentDirection.y <= -0.1f){
                animator.Play("EnemyDown");
            }
            if(currentDirection.y >= 0.1f){
                animator.Play("EnemyUp");
            }
        } 
    }
}
