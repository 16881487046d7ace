/*
 * Inspector-serializable structs: one holds a named mode's B, A and S GameObjects, and one pairs a
 * pet name with a Vector3.
 */
using UnityEngine;
[System.Serializable]
public  struct PetMode
{
    public string ModeName;
    public GameObject ModeLevel_B;
    public GameObject ModeLevel_A;
    public GameObject ModeLevel_S;
}
[System.Serializable]
public struct PetPosition
{
    public string petName;
    public Vector3 petPosition;
}
