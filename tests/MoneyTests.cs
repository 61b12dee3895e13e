/*
 * Checks that CMoney adds onto a set balance, and that writing "money" straight to PlayerPrefs
 * makes the balance read 7.
 */
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MoneyTests
	{
		[Fact]
		public void BalanceKeepsItsHashAndATamperedOneBecomesSeven() { Fresh.Run(Balance); }

		static void Balance()
		{
			CMoney.SetMoney(42);
			CMoney.Add(8);
			Assert.Equal(50, CMoney.GetMoney());
			PlayerPrefs.SetInt("money", 5000);
			Assert.Equal(7, CMoney.GetMoney());
		}
	}
}
