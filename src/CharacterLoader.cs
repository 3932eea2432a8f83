using UnityEngine;

public class CharacterLoader : MonoBehaviour
{
	public string[] characters;
	public int cardCount = 3;

	private System.Random _random = new System.Random();

	/// <summary>
	/// Throws a fresh set of character cards in, each picked at random from characters.
	/// </summary>
	public void ThrowInCards()
	{
		string[] cards = new string[cardCount];
		for(int i = 0; i < cardCount; ++i)
		{
			cards[i] = characters[_random.Next(characters.Length)];
		}
		Debug.Log("Cards thrown in: " + string.Join(", ", cards));
	}
}
