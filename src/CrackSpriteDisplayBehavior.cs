/*
 * Shows a crack sprite chosen by the health ratio: the first sprite at zero health or less, the
 * last sprite at full health or more, and a proportional one in between.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class CrackSpriteDisplayBehavior : MonoBehaviour {
    SpriteRenderer sr;
	
    public Sprite[] CrackSprites;

    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();

    }

    public void SetCrackByHealth(float currentHealth, float maxHealth)
    {
        if (currentHealth <= 0)
        {
            sr.sprite = CrackSprites[0];
            return;
        }

        if (currentHealth >= maxHealth)
        {
            sr.sprite = CrackSprites[CrackSprites.Length - 1];
            return;
        }

        int total = CrackSprites.Length;

        var hp = currentHealth / maxHealth;
        // This is the floor of count times ratio, so with 4 sprites and 60% health the index is 2.
        // The ratio here lies strictly between 0 and 1, so the index stays within the array.
        var index = Mathf.FloorToInt(total*hp);
        
        sr.sprite = CrackSprites[index];
    }
}
