/*
 * Shrinks an Image's rect to match its sprite's aspect ratio within the size the rect had on wake.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageAutoScaler : MonoBehaviour {

    private Image image;
    private RectTransform rectTransform;

    private Vector2 originalDimensions;

    private void Awake()
    {
        image = GetComponent<Image>();
        rectTransform = GetComponent<RectTransform>();
        // Kept so that repeated Scale calls fit against the first size, not an already shrunk one.
        originalDimensions = rectTransform.sizeDelta;
    }

    void Start()
    {
        Scale();
    }

    public void Scale()
    {
        Sprite sprite = image.sprite;
        Vector2 canvasDimensions = originalDimensions;
        Vector2 imageDimensions = sprite.textureRect.size;

        float canvasRate =  canvasDimensions.x / canvasDimensions.y;
        float imageRate = imageDimensions.x / imageDimensions.y;

        // Example: a 200×100 rect with a square sprite becomes 100×100; equal ratios leave the
        // rect unchanged.
        if (canvasRate > imageRate)
        {
            rectTransform.sizeDelta = new Vector2(canvasDimensions.y * imageRate, canvasDimensions.y);
        }
        else if(canvasRate < imageRate)
        {
            rectTransform.sizeDelta = new Vector2(canvasDimensions.x, canvasDimensions.x / imageRate);
        }
    }
}
