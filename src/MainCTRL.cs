/*
 * Keeps one object alive across scene loads and holds the static highQuality flag that PointerCTRL
 * reads.
 */
using UnityEngine;
[System.Serializable]
public class MainCTRL : MonoBehaviour
{
    static public bool highQuality = true;
    public virtual void Awake()
    {
        useGUILayout = false;
        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(this);
        // Each Awake resets the flag to true.
        highQuality = true;
    }
    public virtual void Update()
    {
    }
}
