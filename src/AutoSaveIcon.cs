/*
 * Each time it is enabled, deactivates itself one second later.
 */
using UnityEngine;

public class AutoSaveIcon : MonoBehaviour {

    void Awake()
    {
    }
    void OnEnable()
    {
        Invoke("Disable", 1);
    }

    void Disable()
    {
        gameObject.SetActive(false);
    }
}
