/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class DonDestroyOnLoad : MonoBehaviour
{

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
