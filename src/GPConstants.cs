/// <summary>
/// Mirrors GCConstants name for name and value for value: 28 string constants, 27 achievements plus
/// one leaderboard, each valued as its upper-case name with _ID appended.
/// </summary>
public static class GPConstants
{
	/// <summary>
	/// As const fields, these strings are copied into calling code at compile time, so editing one
	/// requires rebuilding its users.
	/// </summary>
	public const string achievement_great_wormeater = "ACHIEVEMENT_GREAT_WORMEATER_ID";
	public const string achievement_unicorn_tail = "ACHIEVEMENT_UNICORN_TAIL_ID";
	public const string achievement_fly = "ACHIEVEMENT_FLY_ID";
	public const string achievement_duck_hat = "ACHIEVEMENT_DUCK_HAT_ID";
	/// <summary>
	/// The only leaderboard entry in the class; all other constants are achievements.
	/// </summary>
	public const string leaderboard_ducks_bursted = "LEADERBOARD_DUCKS_BURSTED_ID";
	public const string achievement_novice_duckpumper = "ACHIEVEMENT_NOVICE_DUCKPUMPER_ID";
	public const string achievement_duckfez = "ACHIEVEMENT_DUCKFEZ_ID";
	public const string achievement_boarding_hook = "ACHIEVEMENT_BOARDING_HOOK_ID";
	public const string achievement_mega_duckpumper = "ACHIEVEMENT_MEGA_DUCKPUMPER_ID";
	public const string achievement_oculus = "ACHIEVEMENT_OCULUS_ID";
	public const string achievement_outeye = "ACHIEVEMENT_OUTEYE_ID";
	public const string achievement_crazy_monster_duckpumper = "ACHIEVEMENT_CRAZY_MONSTER_DUCKPUMPER_ID";
	public const string achievement_poo_hat = "ACHIEVEMENT_POO_HAT_ID";
	public const string achievement_letsplayer = "ACHIEVEMENT_LETSPLAYER_ID";
	public const string achievement_dragonfly = "ACHIEVEMENT_DRAGONFLY_ID";
	public const string achievement_fire_poo = "ACHIEVEMENT_FIRE_POO_ID";
	public const string achievement_pooking = "ACHIEVEMENT_POOKING_ID";
	public const string achievement_cap_with_fir = "ACHIEVEMENT_CAP_WITH_FIR_ID";
	public const string achievement_ninja = "ACHIEVEMENT_NINJA_ID";
	public const string achievement_wormeater = "ACHIEVEMENT_WORMEATER_ID";
	public const string achievement_alfa_duckpumpemperor = "ACHIEVEMENT_ALFA_DUCKPUMPEMPEROR_ID";
	public const string achievement_space_sword = "ACHIEVEMENT_SPACE_SWORD_ID";
	public const string achievement_ant = "ACHIEVEMENT_ANT_ID";
	public const string achievement_hatcrab = "ACHIEVEMENT_HATCRAB_ID";
	public const string achievement_master_of_duckpumpfu = "ACHIEVEMENT_MASTER_OF_DUCKPUMPFU_ID";
	public const string achievement_ultra_maniac_duckpumper = "ACHIEVEMENT_ULTRA_MANIAC_DUCKPUMPER_ID";
	public const string achievement_phantom_poo = "ACHIEVEMENT_PHANTOM_POO_ID";
	public const string achievement_cool_duckpumper = "ACHIEVEMENT_COOL_DUCKPUMPER_ID";
}
