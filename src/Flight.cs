/*
 * Serializable settings for the player's upward flight, editable in the inspector.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色上浮（飞行）参数
/// </summary>
[Serializable]
public class Flight
{
    public bool flightEnable;
    public GameObject fligtObject;
    public bool isFlightPressed;
    public float flightForce;
    public float flightGravity;
}
