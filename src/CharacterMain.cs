/*
 * Gives the character the shared DBZUtils main state unchanged.
 */
namespace Cooler
{
	class CharacterMain : DBZUtils.DBZCharacterMain
	{
	}
}
