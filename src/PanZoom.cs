/*
 * Pans and zooms the main orthographic camera over a sprite map while keeping the view inside the
 * map. Awake records the map's world-space edges. Each Update zooms from a two-finger pinch or
 * Ctrl+scroll, then pans by mouse drag. Both go through ClampCamera, so the camera's visible
 * rectangle stays within those edges.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class PanZoom : MonoBehaviour {


    /// <summary>
    /// Step per Ctrl+scroll notch; for pinch it also scales the finger distance change together
    /// with deltaTime.
    /// </summary>
    [SerializeField] private float zoomIncrement = 0.2f;
    [SerializeField] private float minZoom = 3f;
    [SerializeField] private float maxZoom = 5f;
    [SerializeField] private float mobileZoom = 0.02f;

    private SpriteRenderer mapRenderer;
    /// <summary>
    /// Declared new to hide the inherited Component.camera member.
    /// </summary>
    private new Camera camera;

    private Vector3 dragOrigin;

    /// <summary>
    /// Computed once in Awake, so later moves or rescales of the map are not reflected.
    /// </summary>
    private float mapMinX, mapMinY, mapMaxX, mapMaxY;

    private float lastDist, touchDist;


    void Awake()
    {
        this.camera = Camera.main;
        this.mapRenderer = GetComponent<SpriteRenderer>();

        // Edges assume the sprite's pivot is at its centre, since half the bounds size is taken
        // either side of the transform position.
        this.mapMinX = this.mapRenderer.transform.position.x - this.mapRenderer.bounds.size.x / 2f;
        this.mapMaxX = this.mapRenderer.transform.position.x + this.mapRenderer.bounds.size.x / 2f;

        this.mapMinY = this.mapRenderer.transform.position.y - this.mapRenderer.bounds.size.y / 2f;
        this.mapMaxY = this.mapRenderer.transform.position.y + this.mapRenderer.bounds.size.y / 2f;

    }

    private void Update()
    {


        ZoomCamera();
        PanCamera();

    }

    private void ZoomCamera()
    {
        if (Input.touchCount == 2)
        {
            // get current touch positions
            Touch tZero = Input.GetTouch(0);
            Touch tOne = Input.GetTouch(1);

            // get touch position from the previous frame
            Vector2 tZeroPrevious = tZero.position - tZero.deltaPosition;
            Vector2 tOnePrevious = tOne.position - tOne.deltaPosition;

            if(tZero.phase == TouchPhase.Moved && tOne.phase == TouchPhase.Moved)
            {
                float oldTouchDistance = (tZeroPrevious - tOnePrevious).magnitude;
                float currentTouchDistance = (tZero.position - tOne.position).magnitude;

                // Spreading fingers gives a negative delta and a smaller size, which zooms in;
                // e.g. old 200, current 250, increment 0.2, deltaTime 0.02 gives -50 × 0.2 × 0.02
                // = -0.2.
                float deltaDistance = (oldTouchDistance - currentTouchDistance) * this.zoomIncrement * Time.deltaTime;

                //zoom out based on difference in distance
                float newScale = this.camera.orthographicSize += deltaDistance;

                zoom(newScale);

            }
        }
        
        // Left Ctrl with scroll down zooms out: size 4 becomes 4.2 with the default increment.
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Mouse ScrollWheel") < 0f) // zoom out
        {
            Debug.Log("control pressed");
            float newScale = this.camera.orthographicSize + this.zoomIncrement;

            zoom(newScale);
        }

        
        if (Input.GetKey(KeyCode.LeftControl) && Input.GetAxis("Mouse ScrollWheel") > 0f) // zoom in
        {
            float newScale = this.camera.orthographicSize - this.zoomIncrement;

            zoom(newScale);
        }
    }

    public void zoom(float newSize)
    {
        this.camera.orthographicSize = Mathf.Clamp(newSize, this.minZoom, this.maxZoom);
        // A new size changes how far the camera may move, so the position is clamped again.
        this.camera.transform.position = this.ClampCamera(this.camera.transform.position);
    }

    private Vector3 ClampCamera(Vector3 targetPosition)
    {
        float camHeight = this.camera.orthographicSize;
        // orthographicSize is half the view height; e.g. size 4 at aspect 16:9 gives a half-width
        // of about 7.11, so for a map from -10 to 10 the camera's x stays within about -2.89 to
        // 2.89.
        float camWidth = this.camera.orthographicSize * this.camera.aspect;

        float minX = this.mapMinX + camWidth;
        float maxX = this.mapMaxX - camWidth;
        float minY = this.mapMinY + camHeight;
        float maxY = this.mapMaxY - camHeight;

        float newX = Mathf.Clamp(targetPosition.x, minX, maxX);
        float newY = Mathf.Clamp(targetPosition.y, minY, maxY);

        return new Vector3(newX, newY, targetPosition.z);

    }

    private void PanCamera()
    {
        if (Input.GetMouseButtonDown(0)) // pans the camera over the map when using a mouse
        {
            // Records the world point under the cursor when the button is pressed.
            this.dragOrigin = this.camera.ScreenToWorldPoint(Input.mousePosition);
        }

        if(Input.GetMouseButton(0))
        {
            // Offset from the pressed world point to the point now under the cursor; adding it
            // keeps that original point under the cursor while dragging.
            Vector3 difference = this.dragOrigin - this.camera.ScreenToWorldPoint(Input.mousePosition);

            this.camera.transform.position = this.ClampCamera(this.camera.transform.position + difference);
        }
    }

}
