/*
 * Stores a brick's type and score, and swaps its SpriteRenderer between sprite1 and sprite2 on
 * each ToggleSprite call, starting from sprite1 set in Awake.
 */
using UnityEngine;

public class BriqueScript : MonoBehaviour
{
    public BriqueConfiguration.BriqueType briqueType;
    public int scoreData;
    private bool isSprite1Active = true;

    public Sprite sprite1;
    public Sprite sprite2;

    private SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = sprite1;
        }
    }

    public void ToggleSprite()
    {
        isSprite1Active = !isSprite1Active;
        spriteRenderer.sprite = isSprite1Active ? sprite1 : sprite2;

    }
}
