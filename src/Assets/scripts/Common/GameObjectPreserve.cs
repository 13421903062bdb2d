/*
 * Keeps the first GameObject carrying this component alive across scene loads and destroys any
 * later copy in Awake.
 */
using UnityEngine;

namespace Assets.scripts.common
{
    public class GameObjectPreserve : MonoBehaviour
    {
        private static GameObject instance = null;

        private void Awake()
        {
            if (instance != null)
            {
                Destroy(gameObject);
                return;
            }
            instance = gameObject;
            DontDestroyOnLoad(transform.gameObject);
        }
    }
}
