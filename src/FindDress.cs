/*
 * Each Update, in the editor and in play mode, whichever of combination or dress has changed is
 * used to look up the other through FoodCombinations. If both change in the same frame, the
 * combination change wins.
 */
using UnityEngine;

[ExecuteInEditMode]
public class FindDress : MonoBehaviour
{
	public Triplet combination;
	private Triplet prevComb;
	public Dress dress;
	private Dress prevDress;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!combination.Equals(prevComb))
		{
			dress = FoodCombinations.Instance().GetDress(combination);

			prevComb = combination;
			prevDress = dress;
		}
		if(dress != prevDress)
		{
			combination = FoodCombinations.Instance().GetCombination(dress);

			prevDress = dress;
			prevComb = combination;
		}
	}
}
