using UnityEngine;

/// <summary>
/// Brick health and score. brickvie counts hits left and brickscore is added to the score when the
/// brick breaks.
/// </summary>
public class BrickVie : MonoBehaviour
{
    public int brickvie;
    public int brickscore;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The brick is destroyed only when health is exactly 0. A brick that starts at 0 breaks on
        // its first frame, and one below 0 never breaks.
        if (brickvie == 0)
        {
            GameManager.Instance.AddScore(brickscore);
            AudioScript.Instance.PlaySound(AudioType.BriqueDestroyed, AudioSourceType.BriqueDestroyedSource);
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Balle"))
        {
            brickvie--;

        }
        // The hit sound plays for every collision, not only ball hits that take away health.
        AudioScript.Instance.PlaySound(AudioType.BriqueHit, AudioSourceType.BriqueHitSource);
    }
}
