/*
 * Creates one grid for each pet id from 1 to 8 from the template, initialises each from the pet
 * config and keeps them in a list. SetChoosePet uses that list to store the selection and move the
 * selection marker.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 宠物列表生成器
/// </summary>
public class PetChooseGridCreator : MonoBehaviour
{
    public GameObject gridItem;
    List<PetChooseGrid> grids = new List<PetChooseGrid>();

    public List<PetChooseGrid> GetList()
    {
        return grids;
    }

    public void CreateGrids()
    {
        for (int id = 1; id <= 8; id++)
        {
            PetChooseGrid grid = NGUITools.AddChild(gameObject, gridItem).GetComponent<PetChooseGrid>();
            grid.name = "Pet_" + id;
            grid.gameObject.SetActive(true);
            grid.petId = id;
            // The config is looked up with GetPetRelayLevel, not GetPetLevel.
            grid.SetGridData(ConfigManager.Instance.GetPetConfig(id, Pet_Manager.GetPetRelayLevel(id)));
            grids.Add(grid);
        }
    }

    public void SetChoosePet(int petId)
    {
        Pet_Manager.SetCurPet(petId);
        foreach (PetChooseGrid grid in grids)
        {
            // Only the marker of the chosen pet stays active.
            grid.chooseObj.SetActive(grid.petId == petId);
        }
    }
}
