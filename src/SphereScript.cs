using Assets.scripts.Print;
using UnityEngine;

public class SphereScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // One degree about Y each frame, so the turn rate follows the frame rate.
        transform.Rotate(0, 1, 0);
    }
}
