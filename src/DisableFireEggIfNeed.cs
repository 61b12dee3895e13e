/*
 * Before the egg step, swaps fireEgg for imposibleEgg in the controller's egg list when the duck
 * has fireMutation, and swaps it back otherwise.
 */
using UnityEngine;

public class DisableFireEggIfNeed : MonoBehaviour
{
	public EggsController controller;
	public Mutation fireMutation;
	public Egg fireEgg;
	public Egg imposibleEgg;

	public void EggStepStart()
	{
		if (Duck.Instance().HaveMutation(fireMutation))
		{
			Debug.Log("Have");
			for (int i = 0; i < controller.eggPref.Length; i++)
			{
				if (controller.eggPref[i] == fireEgg)
				{
					Debug.Log("Replace");
					controller.eggPref[i] = imposibleEgg;
				}
			}
		}
		else
		{
			for (int i = 0; i < controller.eggPref.Length; i++)
			{
				if (controller.eggPref[i] == imposibleEgg)
				{
					controller.eggPref[i] = fireEgg;
				}
			}
		}
	}
}
