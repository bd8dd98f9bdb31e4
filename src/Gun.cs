/*
 * Aims the gun at the mouse each frame and, while the left mouse button is held, fires at most
 * once per shootInterval. Bullets spawn at gunChamber with the gun's rotation, speed, damage and
 * lifetime, so they fly where it points.
 */
using UnityEngine;

public class Gun : MonoBehaviour
{

    [SerializeField] private Transform gunChamber;
    public float shootInterval; 
    private bool canShoot = true;
    private float currentCooldown;


    private Vector3 screenPosition;
    private Vector3 worldPosition;

    [SerializeField] private GameObject bulletPrefab;
    public float bulletSpeed;
    public int bulletDMG;
    [SerializeField] private float bulletLife;

    // Update is called once per frame
    void Update()
    {
        Rotation();
        Shooting();

        
    }

    private void Shooting(){
        if(Input.GetKey(KeyCode.Mouse0) && canShoot){
            Shoot();
        }
        // Checked after firing, so a new shot comes the frame after the cooldown ends.
        if(currentCooldown <= Time.time){
            canShoot = true;
        }
    }

    private void Shoot(){
        GameObject instantiatedBullet = Instantiate(bulletPrefab, gunChamber.position, transform.rotation);
        instantiatedBullet.GetComponent<Bullet>().speed = bulletSpeed;
        instantiatedBullet.GetComponent<Bullet>().dmg = bulletDMG;
        instantiatedBullet.GetComponent<Bullet>().lifeTime = bulletLife;

        currentCooldown = Time.time + shootInterval;
        canShoot = false;
    }

    private void Rotation(){
        screenPosition = Input.mousePosition;
        worldPosition = Camera.main.ScreenToWorldPoint(screenPosition);

        Vector2 direction = worldPosition - transform.position;
        // The -90 turns the up axis toward the mouse: mouse to the right gives -90.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;

        if(angle > -180 && angle < 0){
            transform.rotation = Quaternion.Euler(0,0,angle);
        } else {
            // Left of the gun, the Y flip mirrors the sprite while up still points at the mouse.
            transform.rotation = Quaternion.Euler(0,180,-angle);
        }
        
    }
}
