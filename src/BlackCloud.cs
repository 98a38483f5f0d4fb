using UnityEngine;

public class BlackCloud : MonoBehaviour
{
    SpriteRenderer spriterenderer;
    float coloralpha;

    // Start is called before the first frame update
    void Start()
    {
        spriterenderer = GetComponent<SpriteRenderer>();
        coloralpha = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Drifts down half a unit per second and is removed once it falls to y = -20.
        transform.Translate(0, -0.5f * Time.deltaTime, 0);
        if (transform.position.y <= -20)
        {
            Destroy(gameObject);
        }
        // Fades by 0.0003 per frame until alpha drops to 0.8, so the fade rate depends on frame
        // rate.
        if (coloralpha > 0.8)
        {
            coloralpha -= 0.0003f;
        }
        spriterenderer.color = new Color(1, 1, 1, coloralpha);
    }
}
