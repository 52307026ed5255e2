/// <summary>
/// The guest animals. The names build the prefab paths (for example "Main/Animals/Full/CatFullPrefab")
/// and are the values written to the save file.
/// </summary>
public enum MiniGameAnimalType
{
	Bear,
	Cat,
	Cow,
	Elephant,
	Hippo,
	Monkey,
	Raccoon,
	Sheep
}
