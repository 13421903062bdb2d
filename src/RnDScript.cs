using UnityEngine;

public class RnDScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    float timeLeft;
    private Color targetColor;
    // Update is called once per frame
    void Update()
    {
    }
}
