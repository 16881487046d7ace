using UnityEngine;

/// <summary>
/// 当前宠物：金币加成与模型
/// </summary>
public class PetControl : MonoSingleton<PetControl>
{
    public float coinIncrease = 1f;

    public GameObject GetPetPrefeb()
    {
        int id = Pet_Manager.GetCurPet() == 0 ? 1 : Pet_Manager.GetCurPet();
        PetXmlData data = ConfigManager.Instance.GetPetConfig(id, Pet_Manager.GetPetRelayLevel(id));
        return Resources.Load<GameObject>("prefab/pet/" + data.model);
    }
}
