/*
 * Reads the current pet's bonus and model. coinIncrease is 1 when no pet is chosen. GetPetPrefeb
 * falls back to pet 1 and to at least level 1, so an unowned pet still finds config.
 */
using UnityEngine;

/// <summary>
/// 当前宠物：金币加成与模型
/// </summary>
public class PetControl : MonoSingleton<PetControl>
{
    public float coinIncrease
    {
        get { return Pet_Manager.GetCurPet() == 0 ? 1f : Pet_Manager.GetCurPetSkillValue(); }
    }

    public GameObject GetPetPrefeb()
    {
        int id = Pet_Manager.GetCurPet() == 0 ? 1 : Pet_Manager.GetCurPet();
        PetXmlData data = ConfigManager.Instance.GetPetConfig(id, Mathf.Max(1, Pet_Manager.GetPetLevel(id)));
        return Resources.Load<GameObject>("prefab/pet/" + data.model);
    }
}
