/*
 * Gives each instance a sprite from Sprites in turn, using a counter shared by all instances, and
 * can set a matching sprite on MatchingRenderer. It then fits a box collider, if there is one, to
 * the chosen sprite. It can also randomize uniform scale and a horizontal flip.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Collider2D))]
public class SCR_SwapTextureOnNumber : MonoBehaviour
{    
    public List<Sprite> Sprites;
    public bool RandomizeOrientation;
    public bool RandomizeScale;

    [Range(0, 1)]
    public float MinScale = 1f;

    [Range(0, 2)]
    public float MaxScale = 1f;

    [Tooltip("Setting a corresponding sprite based on its own sprite")]
    public List<Sprite> MatchingSprites;
    public SpriteRenderer MatchingRenderer;
    static int index;

    void Start()
    {
        // The shared index moves forward before it is used. With three sprites, instances get
        // indices 1, 2, 0, 1 and so on.
        index = (index+1) % Sprites.Count;
        this.GetComponent<SpriteRenderer>().sprite = Sprites[index];

        if (MatchingRenderer != null && MatchingSprites[index] != null)
        {
            MatchingRenderer.sprite = MatchingSprites[index];
        }

        var collider = this.GetComponent<BoxCollider2D>();

        if (collider != null)
        {
            var sprite = this.GetComponent<SpriteRenderer>().sprite;
            // The texture rect is in pixels, and dividing by pixelsPerUnit gives world units. For
            // example, 256 pixels at 100 pixels per unit gives 2.56.
            collider.size = new Vector2(sprite.textureRect.width,sprite.textureRect.height) /sprite.pixelsPerUnit;
        }

        if (RandomizeScale)
        {
            var scale = Random.Range(MinScale, MaxScale);
            gameObject.transform.localScale = new Vector3(scale, scale, scale);
        }

        if (RandomizeOrientation)
        {
            var num = Random.value;
            // About half of the instances get a negative x scale, which mirrors them.
            var sign = num > 0.5f ? 1 : -1;

            var orig = gameObject.transform.localScale;
            orig.x *= sign;
            gameObject.transform.localScale = orig;
        }       
    }
}
