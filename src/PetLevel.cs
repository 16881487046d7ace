/// <summary>
/// Internal pet levels 1 to 8, where each value equals its level number.
/// </summary>
enum PetLevel : int
{
    petLevel1 = 1,
    petLevel2 = 2,
    petLevel3 = 3,
    petLevel4 = 4,
    petLevel5 = 5,
    petLevel6 = 6,
    petLevel7 = 7,
    petLevel8 = 8,
    MaxLevel = 8,
}
