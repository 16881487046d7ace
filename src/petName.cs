/// <summary>
/// Internal pet IDs 1 to 8; zero, the default, names no pet.
/// </summary>
enum petName
{
    pet1 = 1,
    pet2 = 2,
    pet3 = 3,
    pet4 = 4,
    pet5 = 5,
    pet6 = 6,
    pet7 = 7,
    pet8 = 8,

}
