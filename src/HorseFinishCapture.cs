/*
 * Takes a screenshot the first time a Horses object collides with this object and shows it in a
 * preview window. OnEnable allocates one screen-sized texture and finds the BoxCollider2D. A
 * collision starts CaptureImage once, guarded by IsFinished, until ResetPreview clears that flag,
 * clears and hides the preview, and disables the collider. ActiveRigidbody turns the collider back
 * on two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HorseFinishCapture : MonoBehaviour
{
    [SerializeField]
    private Image previewWindow;

    [SerializeField]
    private Image previewImage;

    bool IsFinished;
    private Texture2D screenCapture;
    private BoxCollider2D boxCollider2D;

    private void OnEnable()
    {
        // The texture takes the screen size at the time of each enable, and a new texture is made
        // every time the object is enabled.
        screenCapture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        previewWindow.gameObject.SetActive(false);
        boxCollider2D = GetComponent<BoxCollider2D>();
    }


    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.GetComponent<Horses>() != null && !IsFinished)
        {
            StartCoroutine(CaptureImage());
            // The flag is set at once, before the coroutine reaches its capture, so further
            // collisions ignore it until ResetPreview.
            IsFinished = true;
        }
    }

    public void ResetPreview()
    {
        // ResetPreview may be called before OnEnable has fetched the collider, so it is looked up
        // here as well.
        if (!boxCollider2D) boxCollider2D = GetComponent<BoxCollider2D>();
        IsFinished = false;
        // The last capture's sprite is released with the image it showed.
        if (previewImage.sprite != null) Destroy(previewImage.sprite);
        previewImage.sprite = null;
        previewWindow.gameObject.SetActive(false);
        if (boxCollider2D != null)
        {
            boxCollider2D.enabled = false;
        }
        StartCoroutine(ActiveRigidbody());
    }

    public void HidePreview()
    {
        previewWindow.gameObject.SetActive(false);
    }

    private IEnumerator ActiveRigidbody()
    {
        // No capture can start in the two seconds after a reset, because the collider stays
        // disabled until this wait ends.
        yield return new WaitForSeconds(2);
        if (boxCollider2D != null)
        {
            boxCollider2D.enabled = true;
        }
    }

    private IEnumerator CaptureImage()
    {
        // ReadPixels must run after the frame has finished rendering, or it copies an incomplete
        // screen.
        yield return new WaitForEndOfFrame();

        var camRect = new Rect(0f, 0f, Screen.width, Screen.height);
        screenCapture.ReadPixels(camRect, 0, 0, false);
        // Apply uploads the copied pixels so the sprite shows them.
        screenCapture.Apply();

        // A new Sprite is built on each capture over the one shared texture, so a later capture
        // overwrites the pixels of the earlier one; ResetPreview destroys the earlier sprite.
        Sprite sp = Sprite.Create(screenCapture, new Rect(0, 0, screenCapture.width, screenCapture.height), new Vector2(0.5f, 0.5f), 100);

        previewWindow.gameObject.SetActive(true);
        previewImage.sprite = sp;

    }
}
