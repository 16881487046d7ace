/*
 * Holds one private method, OnRiderOver, whose empty body does nothing.
 */
using UnityEngine;

public class UIPlayerAnimtor : MonoBehaviour 
{

    private void OnRiderOver()
    {
    }
}
