/*
 * Per-slot data that `CharacterManager.Layout` fills; `charstring` defaults to "Empty".
 */
using UnityEngine;

public class CharInfo : MonoBehaviour
{
	public int uniqekey;
	public int slot;
	public string charstring = "Empty";
	public string info;
	public int rank;
}
