/*
 * Declares the player-statistics contracts. PlayerStats exposes read-only float and int metrics,
 * and Stats_LoadPlayerStatsResult adds those metrics to a Result's Status. Stats.loadPlayerStats
 * takes a GoogleApiClient and a bool, and returns a PendingResult typed on
 * Stats_LoadPlayerStatsResultObject.
 */
using Com.Google.Android.Gms.Common.Api;

namespace Com.Google.Android.Gms.Games.Stats
{

	 public interface PlayerStats {

		float getAverageSessionLength();
	
		
		float getChurnProbability();
	
		
		int getDaysSinceLastPlayed();
	
	
		int getNumberOfPurchases();
	
		
		int getNumberOfSessions();
	
		
		float getSessionPercentile();
	
	
		float getSpendPercentile();
	
		
		float getSpendProbability();
	
		float getHighSpenderProbability();

		float getTotalSpendNext28Days();
	}
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result {
		 PlayerStats getPlayerStats();
	}
	
	public interface Stats {
		PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(GoogleApiClient googleApiClient, bool arg1);
	}
}
