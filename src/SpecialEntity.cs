using UnityEngine;

/// <summary>
/// Bonus target drifting right at speed units per second until it touches an edge or the ball.
/// </summary>
public class SpecialEntity : MonoBehaviour
{
    public float speed = 5f; // Vitesse de déplacement

    // Update is called once per frame
    void Update()
    {
        // Déplacez l'entité spéciale de gauche à droite
        transform.Translate(Vector2.right * speed * Time.deltaTime);


    }

    // Détectez la collision avec les bords du terrain

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Check if the collider tag is "EdgeCollider"
        if (collision.gameObject.CompareTag("EdgeCollider"))
        {
            // Collision with edge collider
            Destroy(gameObject);
        }
        else if (collision.gameObject.CompareTag("Balle"))
        {
            // Collision with ball
            GameManager.Instance.AddScore(15);
            // Removed on the first ball hit, so it pays out only once.
            Destroy(gameObject);
        }
    }
}
