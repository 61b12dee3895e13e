/*
 * Scales a background sprite each frame, in edit mode too, so that it covers the share of an
 * orthographic camera's view given by partOfScreen. The longer side overhangs. The scale is
 * divided by the parent's scale so the sprite keeps the wanted size. When galochka is set, the
 * sprite is also put on the camera's x and, by align, centred on the camera or set against the top
 * or bottom share of the view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BGFitter : MonoBehaviour
{
    public enum Align {center, up, down};

    public Camera cam;
    public SpriteRenderer back;
    public Align align;
    public bool galochka;
    public Transform parent;

    public Vector2 partOfScreen = new Vector2(1, 1);

    void Start()
    {

    }

    void Update()
    {
        if (cam == null || back == null) return;
        // The sizes below are built from orthographicSize, which only an orthographic camera uses.
        if (!cam.orthographic) return;

        float ratio = (float)Screen.width / (float)Screen.height;
        // Aspect of the area to cover; e.g. 1080x1920 with partOfScreen (1, 0.5) gives 1080 / 960
        // = 1.125.
        float camRatio = Screen.width * partOfScreen.x / (Screen.height * partOfScreen.y);
        float backRatio = back.sprite.rect.width / back.sprite.rect.height;

        float size = 1;

        // A sprite wider than the area is fitted by height and overhangs sideways; otherwise it is
        // fitted by width and overhangs vertically.
        if (backRatio > camRatio)
        {
            // World height of the area, since orthographicSize is half the view height.
            float camHeightWorldInCameraZ = 2f * cam.orthographicSize * partOfScreen.y;
            float backHeightWorldInCameraZ = back.sprite.rect.height / back.sprite.pixelsPerUnit;
            // Example: orthographicSize 5, y share 1, and a 512 px sprite at 100 px per unit give
            // 10 / 5.12 ≈ 1.95.
            size = camHeightWorldInCameraZ / backHeightWorldInCameraZ;
        }
        else
        {
            float camWidthWorldInCameraZ = 2f * cam.orthographicSize * ratio * partOfScreen.x;
            float backWidthWorldInCameraZ = back.sprite.rect.width / back.sprite.pixelsPerUnit;
            size = camWidthWorldInCameraZ / backWidthWorldInCameraZ;
        }


        Vector3 parScale = Vector3.one;
        if (parent != null)
        {
            parScale = parent.localScale;
        }
        back.transform.localScale = new Vector3(size / parScale.x, size / parScale.y, size / parScale.z);

        if (galochka)
        {
            if (align == Align.center)
            {
                Vector3 pos = back.transform.position;
                pos.x = cam.transform.position.x;
                pos.y = cam.transform.position.y;
                back.transform.position = pos;
            }
            if (align == Align.up)
            {
                // Puts the sprite's bottom edge 2 * orthographicSize * (1 - partOfScreen.y) above
                // the view's bottom, so it covers the top share; with share 1 the two bottom edges
                // meet.
                float diff = -cam.orthographicSize + 0.5f * size * back.sprite.rect.height / back.sprite.pixelsPerUnit + 2 * cam.orthographicSize * (1 - partOfScreen.y);
                Vector3 pos = back.transform.position;
                pos.x = cam.transform.position.x;
                pos.y = cam.transform.position.y + diff;
                back.transform.position = pos;
            }
            if (align == Align.down)
            {
                // Mirror of the up case: the sprite's top edge sits that far below the view's top,
                // so it covers the bottom share.
                float diff = cam.orthographicSize - 0.5f * size * back.sprite.rect.height / back.sprite.pixelsPerUnit - 2 * cam.orthographicSize * (1 - partOfScreen.y);
                Vector3 pos = back.transform.position;
                pos.x = cam.transform.position.x;
                pos.y = cam.transform.position.y + diff;
                back.transform.position = pos;
            }
        }
    }
}
