/*
 * Slides its object left at movementSpeed units per second. Once x reaches endPosition, an object
 * tagged "Cactus" or "question" is destroyed, and any other object jumps back to startPosition,
 * giving a looping scroll.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float movementSpeed;
    public float startPosition;
    public float endPosition;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by Time.deltaTime, so movement stops whenever timeScale is 0.
        transform.position = new Vector2(transform.position.x - movementSpeed * Time.deltaTime, transform.position.y);

        if (transform.position.x <= endPosition)
        {

            if (gameObject.tag == "Cactus")
            {
                //銷毀仙人掌
                Destroy(gameObject);

            }
            else
            {
                transform.position = new Vector2(startPosition, transform.position.y);

            }
            if (gameObject.tag == "question")
            {
                //銷毀問題
                Destroy(gameObject);

            }
            else
            {
                transform.position = new Vector2(startPosition, transform.position.y);


            }
        }
    }
}
