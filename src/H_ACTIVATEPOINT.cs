/*
 * Names seventeen trigger-point codes that run without gaps from 0 to 16. NONE is 0, so a
 * zero-initialised int matches it.
 */
using UnityEngine;

public class H_ACTIVATEPOINT {
    
	public const int NONE  = 0;
	public const int AFTER_START_TURN  = 1;
	public const int AFTER_APPEARANCE_DICE_BUTTON  = 2;
	public const int AFTER_ROLLING_DICE  = 3;
	public const int UPON_ARRIVAL  = 4;
	public const int AFTER_PURCHASE  = 5;
	public const int AFTER_TOLL  = 6;
	public const int AFTER_TAKEOVER  = 7;
	public const int AFTER_UPGRAD_TOUR  = 8;
	public const int AFTER_GOLDKEY_GET  = 9;
	public const int AFTER_EVERY_ACTION  = 10;
	public const int OPP_ATTACKS  = 11;
	/// <summary>
	/// AFTER_BUY_AND_TACKOVER_TOUR and AFTER_DEVIL_CARSE are referenced with exactly these
	/// spellings.
	/// </summary>
	public const int AFTER_BUY_AND_TACKOVER_TOUR  = 12;
	public const int AFTER_ENEMY_TAKEOVER  = 13;
	public const int AFTER_GAME_START  = 14;
	public const int AFTER_ANGEL_BLESS  = 15;
	public const int AFTER_DEVIL_CARSE  = 16;
};
