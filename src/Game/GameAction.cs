/*
 * Acts as a shared, static event hub for game actions. Code registers checkers, which can veto an
 * action, and listeners, which are told about it, either for one action type or for every type.
 * Allowed asks the any-type checkers first and then the type-specific ones, and stops at the first
 * false. TriggerAction and Executed notify the any-type listeners first, then the type-specific
 * ones. An instance holds one type and its parameters, so the same check and notification can
 * later run on that stored action.
 */
using System.Collections.Generic;
using System;

namespace Game
{
	public class GameAction
	{
		public enum Type
		{
			none,
			buttonPressed,
			dragStart,
			draging,
			dragEnd,
			drop,
			itemDressed,
			itemUndressed,
			foodEaten,
			combinationCleared,
			showMenu,
			pooEaten,
			applySkin,
			pump,
			duckInflated,
			boom,
			duckBoomed,
			duckCameIn,
			hideMenu,
			createEgg,
			dragFood,
			dropFood,
			feedDuck,
			spendMoney,
			combinationCollected,
			openDress,
			openJournal,
			closeJournal,
			showThink,
			hideThink,
			giraffe,
			selfie,
			spiderFled,
			giraffeToasted,
			duckTouched,
			rainbowtail,
			foodAppear,
			foodDesappear,
			eggBroken,
			eggCollected,
			leafMenu,
			inflateState,
			newFoodOpened,
			fullReset,
			mutationApplied,
			tutorialPassed,
			newDressOpened,
			taskFinished,
			allTasksFinished,
			firstPurchase,
			purchase,
			taskLaunched,
			hideQuestTutorial,
			journalClosed,
			fishSlap,
			letFoodGo,
			showBunnyHint,
			showHorseHand,
			getDailyPrize,
			openDressForever,
			menuSelected,
			dailyPrize,
			tutorialStep,
			leaveGame,
			returnToGame,
			scene2Loaded,
			gameLoaded,
			tutorialStarted,
			crashDetected
		}

		/// <summary>
		/// A checker returns false to veto the action; parameters can be null when the static
		/// Allowed is called without them.
		/// </summary>
		public delegate bool AllowenceChecker(Type type, List<object> parameters = null);

		/// <summary>
		/// Per-type checkers in registration order; a type's list is created on its first
		/// AddChecker and stays in the dictionary even after it is emptied.
		/// </summary>
		private static Dictionary<Type, List<AllowenceChecker>> checkers = new Dictionary<Type, List<AllowenceChecker>>();
		/// <summary>
		/// These are asked about every action type, always before the type-specific checkers.
		/// </summary>
		private static List<AllowenceChecker> anyActionChackers = new List<AllowenceChecker>();

		/// <summary>
		/// Per-type listeners, called with only the parameter list.
		/// </summary>
		private static Dictionary<Type, List<Action<List<object>>>> listeners = new Dictionary<Type, List<Action<List<object>>>>();
		/// <summary>
		/// These receive every triggered action together with its type.
		/// </summary>
		private static List<Action<Type, List<object>>> anyActionListeners = new List<Action<Type, List<object>>>();

		/// <summary>
		/// Adding a delegate that is already present is ignored, so one registration means one call
		/// per Allowed.
		/// </summary>
		public static void AddChecker(Type type, AllowenceChecker checker)
		{
			if (!checkers.ContainsKey(type))
				checkers.Add(type, new List<AllowenceChecker>());

			if (!checkers [type].Contains(checker))
				checkers [type].Add(checker);
		}


		/// <summary>
		/// Removing from a type that was never registered, or removing an absent checker, does
		/// nothing.
		/// </summary>
		public static void RemoveChecker(Type type, AllowenceChecker checker)
		{
			if (!checkers.ContainsKey(type))
				return;

			if (checkers [type].Contains(checker))
				checkers [type].Remove(checker);
		}

		public static void AddChecker(AllowenceChecker checker)
		{
			if (!anyActionChackers.Contains(checker))
				anyActionChackers.Add(checker);
		}

		public static void RemoveChecker(AllowenceChecker checker)
		{
			if (anyActionChackers.Contains(checker))
				anyActionChackers.Remove(checker);
		}


		/// <summary>
		/// Duplicate delegates are ignored here too, so a listener runs once per trigger.
		/// </summary>
		public static void AddListener(Type type, Action<List<object>> listener)
		{
			if (!listeners.ContainsKey(type))
				listeners.Add(type, new List<Action<List<object>>>());

			if (!listeners [type].Contains(listener))
				listeners [type].Add(listener);
		}

		public static void RemoveListener(Type type, Action<List<object>> listener)
		{
			if (!listeners.ContainsKey(type))
				return;

			if (listeners [type].Contains(listener))
				listeners [type].Remove(listener);
		}

		public static void AddListener(Action<Type, List<object>> listener)
		{
			if (!anyActionListeners.Contains(listener))
				anyActionListeners.Add(listener);
		}

		public static void RemoveListener(Action<Type, List<object>> listener)
		{
			if (anyActionListeners.Contains(listener))
				anyActionListeners.Remove(listener);
		}


		/// <summary>
		/// Listeners added during the call wait until the next trigger, because both lists are
		/// copied first; null entries are skipped and parameters pass through unchanged.
		/// </summary>
		public static void TriggerAction(Type type, List<object> parameters)
		{
			// A copy is walked, so the next listener still runs when one removes itself during the
			// call.
			List<Action<Type, List<object>>> anyActs = new List<Action<Type, List<object>>>(anyActionListeners);
			for (int i = 0; i < anyActs.Count; i++)
			{
				if (anyActs [i] != null)
					anyActs [i].Invoke(type, parameters);
			}


			List<Action<List<object>>> acts = null;

			if (listeners.ContainsKey(type))
				acts = new List<Action<List<object>>>(listeners [type]);

			if (acts == null)
				return;
			
			for (int i = 0; i < acts.Count; i++)
			{
				if (acts [i] != null)
					acts [i].Invoke(parameters);
			}
		}

		/// <summary>
		/// Copies the arguments into a new list, so a call with no extra arguments gives listeners
		/// an empty list rather than null; for example TriggerAction(foodEaten, 5) hands them [5].
		/// </summary>
		public static void TriggerAction(Type type, params object[] prms)
		{
			List<object> parameters = new List<object>();

			for (int i = 0; i < prms.Length; i++)
				parameters.Add(prms [i]);
			
			TriggerAction(type, parameters);
		}
			
		/// <summary>
		/// Each action type has its own stack of the checkers that are running right now; a checker
		/// that calls Allowed again for the same type is skipped in the nested call instead of
		/// recursing into itself.
		/// </summary>
		private static Dictionary<Type, Stack<AllowenceChecker>> stacks = new Dictionary<Type, Stack<AllowenceChecker>>();

		/// <summary>
		/// Type.none is always allowed, and a type with no checkers is allowed; otherwise the first
		/// false ends the check and later checkers are not asked.
		/// </summary>
		public static bool Allowed(Type actionType, List<object> parameters = null)
		{
			if (actionType == Type.none)
				return true;

			Stack<AllowenceChecker> stack;
			if (stacks.ContainsKey(actionType))
				stack = stacks [actionType];
			else
			{
				stack = new Stack<AllowenceChecker>();
				stacks.Add(actionType, stack);
			}
				
			for (int i = 0; i < anyActionChackers.Count; i++)
			{
				if (anyActionChackers [i] != null)
				{
					// A checker that is already running for this type counts as passing.
					if (stack.Contains(anyActionChackers [i]))
						continue;
					
					stack.Push(anyActionChackers [i]);
					if (!anyActionChackers [i].Invoke(actionType, parameters))
					{
						// Popping on both paths leaves the stack as it was found, so the next call
						// does not wrongly skip this checker.
						stack.Pop();
						return false;
					}
					stack.Pop();
				}
			}


			List<AllowenceChecker> checks = null;

			if (checkers.ContainsKey(actionType))
				checks = checkers [actionType];

			if (checks == null)
				return true;
			
			for (int i = 0; i < checks.Count; i++)
			{
				if (checks [i] != null)
				{
					if (stack.Contains(checks [i]))
						continue;
					
					stack.Push(checks [i]);
					if (!checks [i].Invoke(actionType, parameters))
					{
						stack.Pop();
						return false;
					}
					stack.Pop();
				}
			}

			return true;
		}

		/// <summary>
		/// Follows the same rules as the static Allowed, but uses this action's type and stored
		/// parameters; it shares the same reentry stacks.
		/// </summary>
		public bool Allowed()
		{
			if (type == Type.none)
				return true;

			Stack<AllowenceChecker> stack;
			if (stacks.ContainsKey(type))
				stack = stacks [type];
			else
			{
				stack = new Stack<AllowenceChecker>();
				stacks.Add(type, stack);
			}

			for (int i = 0; i < anyActionChackers.Count; i++)
			{
				if (anyActionChackers [i] != null)
				{
					if (stack.Contains(anyActionChackers [i]))
						continue;
					
					stack.Push(anyActionChackers [i]);
					if (!anyActionChackers [i].Invoke(type, parameters))
					{
						stack.Pop();
						return false;
					}
					stack.Pop();
				}
			}


			List<AllowenceChecker> checks = null;

			if (checkers.ContainsKey(type))
				checks = checkers [type];

			if (checks == null)
				return true;
			
			for (int i = 0; i < checks.Count; i++)
			{
				if (checks [i] != null)
				{
					if (stack.Contains(checks [i]))
						continue;
					
					stack.Push(checks [i]);
					if (!checks [i].Invoke(type, parameters))
					{
						stack.Pop();
						return false;
					}
					stack.Pop();
				}
			}

			return true;
		}

		/// <summary>
		/// Notifies listeners the way TriggerAction does, but returns early for Type.none; every
		/// call passes this same parameters list instance.
		/// </summary>
		public void Executed()
		{
			if (type == Type.none)
				return;
			
			// A copy is walked, so the next listener still runs when one removes itself during the
			// call.
			List<Action<Type, List<object>>> anyActs = new List<Action<Type, List<object>>>(anyActionListeners);
			for (int i = 0; i < anyActs.Count; i++)
			{
				if (anyActs [i] != null)
					anyActs [i].Invoke(type, parameters);
			}


			List<Action<List<object>>> acts = null;

			if (listeners.ContainsKey(type))
				acts = new List<Action<List<object>>>(listeners [type]);

			if (acts == null)
				return;

			for (int i = 0; i < acts.Count; i++)
			{
				if (acts [i] != null)
					acts [i].Invoke(parameters);
			}
		}

		/// <summary>
		/// Set only by the constructor.
		/// </summary>
		Type type;

		/// <summary>
		/// Public and mutable; checkers and listeners receive this list itself.
		/// </summary>
		public List<object> parameters = new List<object>();

		public GameAction(Type type, params object[] prms)
		{
			this.type = type;

			for (int i = 0; i < prms.Length; i++)
				parameters.Add(prms [i]);
		}
	}
}
