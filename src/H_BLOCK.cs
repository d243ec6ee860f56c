/*
 * Names block types, transport ids, hero block ids and capacity levels as integer constants. The
 * groups overlap in value, so each number needs its group to have a meaning.
 */
using UnityEngine;

public class H_BLOCK {
    
	/// <summary>
	/// The types run without gaps from 0 to 19, then jump to 26, 27 and 28, and then to 101 to 103.
	/// </summary>
	public const int TYPE_EMPTY  = 0;
	public const int TYPE_CITY  = 1;
	public const int TYPE_TRANSPORT  = 2;
	public const int TYPE_TOUR  = 3;
	public const int TYPE_GOLDKEY  = 4;
	public const int TYPE_STARTPOINT  = 5;
	public const int TYPE_HISTORICSITE  = 6;
	public const int TYPE_ISLAND  = 7;
	public const int TYPE_SPACETRIP  = 8;
	public const int TYPE_MULTITRANSPORT  = 9;
	public const int TYPE_SPECIAL_ARMS  = 10;
	public const int TYPE_LOCK_CITY  = 11;
	public const int TYPE_LAST_MISSION_POINT  = 12;
	public const int TYPE_TRAP_LOSSARMS  = 13;
	public const int TYPE_HURDLE_ODD  = 14;
	public const int TYPE_HURDLE_EVEN  = 15;
	public const int TYPE_HURDLE_OVER  = 16;
	public const int TYPE_HURDLE_LESS  = 17;
	public const int TYPE_CONTRADICTORY_EFFECT_TURN  = 18;
	public const int TYPE_TRAP_MAGNET  = 19;
	public const int TYPE_LOCKBLOCKS  = 26;
	public const int TYPE_TARGET_CITY  = 27;
	public const int TYPE_HOTAIRBALLOON  = 28;
	public const int TYPE_MULTI_ANGELDEVIL  = 101;
	public const int TYPE_GOLDMONKEY  = 102;
	public const int TYPE_HERO_CHANGE  = 103;

	// 14005 트랜스포트 18
	public const int BLOCK_TRANSPORT_COLUMBIA  = 22;
	public const int BLOCK_TRANSPORT_QUEENELIZABETH  = 23;
	public const int BLOCK_TRANSPORT_CONCORDE  = 24;
	// 14020 기간한정폼 33
	public const int BLOCK_TRANSPORT_SANTAMARIA  = 1141;
	public const int BLOCK_TRANSPORT_PINTA  = 1140;

	//14005 트랜스포트 18
	public const int BLOCK_SPACETRIP_COLUMBIA  = 34;
	/// <summary>
	/// BLOCK_MULTI_ANGEL and BLOCK_MULTI_DEVEL (35, 36) are separate from TYPE_MULTI_ANGELDEVIL
	/// (101).
	/// </summary>
	public const int BLOCK_MULTI_ANGEL  = 35;
	public const int BLOCK_MULTI_DEVEL  = 36;

	/// <summary>
	/// The hero ids run without gaps from 37 to 50, fourteen in all, directly after the angel and
	/// devil ids.
	/// </summary>
	public const int BLOCK_HERO_CLEOPATRA  = 37;
	public const int BLOCK_HERO_NAPOLEON  = 38;
	public const int BLOCK_HERO_COLUMBUS  = 39;
	public const int BLOCK_HERO_LINCOLN  = 40;
	public const int BLOCK_HERO_SHIHHUANG  = 41;
	public const int BLOCK_HERO_ELIZABETH  = 42;
	public const int BLOCK_HERO_LEESOONSIN  = 43;
	public const int BLOCK_HERO_TERESA  = 44;
	public const int BLOCK_HERO_CAESAR  = 45;
	public const int BLOCK_HERO_EINSTEIN  = 46;
	public const int BLOCK_HERO_MOZART  = 47;
	public const int BLOCK_HERO_NOBEL  = 48;
	public const int BLOCK_HERO_ANDERSEN  = 49;
	public const int BLOCK_HERO_WILHELMTEL  = 50;

	/// <summary>
	/// The capacity levels run from 0 to 5 and share those values with the first six block types.
	/// </summary>
	public const int TYPE_CAPA_LAND  = 0;
	public const int TYPE_CAPA_VBH  = 1;
	public const int TYPE_CAPA_LM_READY  = 2;
	public const int TYPE_CAPA_LM_COMPLITE  = 3;
	public const int TYPE_CAPA_PVP_CITY  = 4;

	public const int TYPE_CAPA_STORY_BUNKER  = 5;
	
};
