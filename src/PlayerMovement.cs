/*
 * Moves the player from the horizontal and vertical axes: Update reads input, FixedUpdate turns it
 * into rigidbody velocity, and the animator plays the facing of the stronger axis.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float movementSpeed;
    [SerializeField] private Rigidbody2D rb2D;
    private float xInput;
    private float yInput;


    
    

    private Animator animator;

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent< Animator >();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the new axes are read, so it uses the previous frame's input.
        Animation();
        xInput = Input.GetAxis("Horizontal");
        yInput = Input.GetAxis("Vertical");
        
    }

    private void FixedUpdate() {
        // Each component is axis value times movementSpeed, e.g. 0.5 horizontal with speed 4 gives
        // 2.
        rb2D.velocity = new Vector2(xInput * movementSpeed, yInput * movementSpeed);
    }

    private void Animation(){

        if(Mathf.Abs(xInput) > Mathf.Abs(yInput)){
            if(xInput >= 0.1f){
                animator.Play("PlayerRight");
            }
            if(xInput <= -0.1f){
                animator.Play("PlayerLeft");
            }
        } else {
            if(yInput <= -0.1f){
                animator.Play("PlayerDown");
            }
            if(yInput >= 0.1f){
                animator.Play("PlayerUp");
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision) { 
        Debug.Log(collision.gameObject.name);
       
    }


}
