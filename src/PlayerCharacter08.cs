/// <summary>
/// The car of level 8, driven through InputController08; it rides as PlayerCharacter does.
/// </summary>
public class PlayerCharacter08 : PlayerCharacter
{
}
