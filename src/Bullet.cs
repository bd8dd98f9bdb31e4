/*
 * Flies a projectile along its up axis, damages an Enemy-tagged collider it touches, and removes
 * itself on that hit, on an Obstacle-tagged collider, or when its lifetime ends.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private Rigidbody2D rb2D;

    [HideInInspector] public float speed;
    [HideInInspector] public int dmg;
    [HideInInspector] public float lifeTime = 150;
    private float destroyInTime;

    // Start is called before the first frame update
    void Start()
    {
        rb2D = gameObject.GetComponent<Rigidbody2D>();
        // Computed in Start, so speed, dmg and lifeTime set right after Instantiate still apply;
        // lifeTime counts seconds.
        destroyInTime = Time.time + lifeTime;
    }

    private void FixedUpdate() {
        rb2D.velocity = transform.up * speed;
    }

    private void Update() {
        if(destroyInTime <= Time.time){
            Destroy(gameObject);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision) {
        if(collision.gameObject.CompareTag("Enemy")){
            collision.GetComponent<Enemy>().TakeDamageEnemy(dmg);
            Destroy(gameObject);
        }

        if(collision.gameObject.CompareTag("Obstacle")){
            Destroy(gameObject);
        }
    }

}
