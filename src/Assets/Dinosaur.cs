using UnityEngine;

public class Dinosaur : MonoBehaviour
{
    Rigidbody2D rb;
    public float jump;
    bool isJumping;
    public GameManager manager;

    void Start()
    {
        //initialize the rigidbody component
        rb = GetComponent<Rigidbody2D>();
        isJumping = false;
    }

    void Update()
    {
        //if we press space we do jump
        if (Input.GetKeyDown(KeyCode.Space) && isJumping == false)
        {
            // Horizontal velocity is zeroed, so the jump is straight up and the world moves past
            // instead.
            rb.velocity = new Vector2(0, jump);
            isJumping = true;
        }
    }

    /// <summary>
    /// Any collision, including with a cactus, clears the jump flag, so landing on anything
    /// re-enables jumping.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        isJumping = false;
        //if daddy collides with a cactus tag , we have game over
        if (collision.gameObject.tag == "Cactus")
        {
            manager.GameOver();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //如果恐龍碰到問題的標籤 遊戲結束
        if (collision.gameObject.tag == "question")
        {
            manager.GameOver();
            // The question object is removed on contact, so it cannot trigger again.
            Destroy(collision.gameObject);
        }
    }
}
