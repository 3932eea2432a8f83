/// <summary>
/// The two hair kinds, straight and afro, that a HairType can have.
/// </summary>
public enum HairTypeEnum
{
	Straight,
	Afro
}
