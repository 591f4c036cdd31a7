/*
 * Fades the alpha of an Image on the same object, or of its SpriteRenderer when no Image is
 * present. Awake caches the component and a transparent copy of its colour. FadeIn or FadeOut
 * reset a timer and pick a direction, and from then on Update rewrites only the alpha every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInOutOpacity : MonoBehaviour , IAnimateable
{
    Color StartColor;
    Color EndColor;
    Image Img;
    SpriteRenderer Sprite;
    enum FadeDirection
    {
        None,
        In,
        Out,
    }

    private FadeDirection CurrentDirection;

    /// <summary>
    /// Reciprocal of the fade duration: at 0.5 the alpha reaches its end value after 2 seconds.
    /// </summary>
    public float fadeSpeed = 0.5f;
    private float fadeTime = 0;

    private bool isImg = true;

    public void StartAnimation()
    {
        FadeIn();
    }

    public void FadeIn()
    {
        fadeTime = 0;
        CurrentDirection = FadeDirection.In;
    }

    public void FadeOut()
    {
        fadeTime = 0;
        CurrentDirection = FadeDirection.Out;
    }

    public void Reset()
    {
        if(isImg)
        {
            Img.color = EndColor;
        }
        else
        {
            Sprite.color = EndColor;
        }
    }

    private void Awake()
    {
        Img = GetComponent<Image>();
        if (Img == null)
        {
            isImg = false;
            Sprite = GetComponent<SpriteRenderer>();
        }
        StartColor = isImg ? Img.color : Sprite.color;

        Color c = isImg ? Img.color : Sprite.color;
        c.a = 0;
        EndColor = c;
    }

    void Start()
    {
    }

    void Update()
    {
        if (CurrentDirection == FadeDirection.In)
        {
            // Lerp clamps t to 1, so the alpha stays at 1 once fadeTime * fadeSpeed passes 1.
            // Because t is read before deltaTime is added, the first frame shows alpha 0.
            float newAlpha = Mathf.Lerp(0, 1, fadeTime * fadeSpeed);
            fadeTime += Time.deltaTime;
            LerpAlpha(newAlpha);
        }

        if (CurrentDirection == FadeDirection.Out)
        {
            float newAlpha = Mathf.Lerp(1, 0, fadeTime * fadeSpeed);
            fadeTime += Time.deltaTime;
            LerpAlpha(newAlpha);
        }
    }

    private void LerpAlpha(float aValue)
    {
        Color c = isImg ? Img.color : Sprite.color;
        c.a = aValue;
        if(isImg)
        {
            Img.color = c;
        }
        else
        {
            Sprite.color = c;
        }
    }
}
