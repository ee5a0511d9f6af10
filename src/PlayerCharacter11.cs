/// <summary>
/// The car of level 11, driven through InputController11; it rides as PlayerCharacter does.
/// </summary>
public class PlayerCharacter11 : PlayerCharacter
{
}
