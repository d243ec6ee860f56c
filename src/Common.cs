/*
 * Holds shared constants and a touch buffer that setTouchInfoProc refills from Unity input on each
 * call. The static constructor creates kTOUCH_INFO_MAX TouchInfo objects before any member is
 * used. touchReset clears their ID and state. setTouchInfoProc resets, then copies the first
 * touch's ID, phase, position and delta into touchInfo[0] and sets nTouchCount to 1.
 */
using UnityEngine;

[ExecuteInEditMode]
public static class Common
{
	public const int kDEFAULT_SELL_BACK_RATIO = 90;

	public const int kPLATFORM_PC = 0;
	public const int kPLATFORM_IOS = 1;
	public const int kPLATFORM_ANDROID = 2;
	public const int kPLATFORM_TSTORE = 3;
	public const int kPLATFORM_NSTORE = 4;

	/// <summary>
	/// These are the codes stored in TouchInfo.State, one per TouchPhase plus kTOUCH_NONE.
	/// </summary>
	public const int kTOUCH_NONE = 0;
	public const int kTOUCH_BEGAN = 1;
	public const int kTOUCH_CANCELED = 2;
	public const int kTOUCH_ENDED = 3;
	public const int kTOUCH_MOVED = 4;
	public const int kTOUCH_STATIONARY = 5;

	/// <summary>
	/// This sets the size of touchInfo; the reset and fill code below work on index 0 only.
	/// </summary>
	public const int kTOUCH_INFO_MAX = 1;

	public static TouchInfo[] touchInfo;
	public static int nTouchCount;

	public const int CHANCE_CARD_MAX = 20;

	public const bool BREAL_NETWORK = true;

	static Common()
	{
		int i;
		touchInfo = new TouchInfo[kTOUCH_INFO_MAX];
		for(i=0; i<kTOUCH_INFO_MAX; i++)
		{
			touchInfo[i] = new TouchInfo();
		}

		touchReset();
	}

	public static void touchReset()
	{
		int i;
		// Only the first slot is cleared, and only its ID and State; position and delta keep their
		// last values.
		int limit = 1;
		for(i=0; i<limit; i++)
		{
			touchInfo[i].ID=0;
			touchInfo[i].State=Common.kTOUCH_NONE;
		}
		
		nTouchCount=0;
	}
	
	public static void  setTouchInfoProc()
	{
		int i;		
		Touch  touch;
		
		touchReset();	//최초에 터치정보 리셋함.
		
		if ( Input.touchCount > 0 )
		{
			
			// Only the first touch is read, even when more fingers are down.
			nTouchCount = 1;
			
			for( i=0; i<nTouchCount; i++ )
			{
				touch = Input.GetTouch( i );		//터치 정보를 얻어온다.
				touchInfo[i].ID = touch.fingerId;
				
				
				switch( touch.phase )
				{
				// Began records the start point and zeroes the delta. Moved updates the delta and
				// position. Canceled and Ended update the position only. Stationary changes only
				// State, so X, Y and delta keep the previous call's values.
				case TouchPhase.Began:
					touchInfo[i].State    = Common.kTOUCH_BEGAN;
					touchInfo[i].startX    = touch.position.x;
					touchInfo[i].startY    = touch.position.y;
					touchInfo[i].X   = touch.position.x;
					touchInfo[i].Y   = touch.position.y;
					touchInfo[i].deltaX   = 0;
					touchInfo[i].deltaY   = 0;
					break;
					
				case TouchPhase.Canceled:
					touchInfo[i].State    = Common.kTOUCH_CANCELED;
					touchInfo[i].X   = touch.position.x;
					touchInfo[i].Y   = touch.position.y;
					break;
					
				case TouchPhase.Ended:
					touchInfo[i].X   = touch.position.x;
					touchInfo[i].Y   = touch.position.y;
					touchInfo[i].State    = Common.kTOUCH_ENDED;
					break;
					
				case TouchPhase.Moved:
					touchInfo[i].State    = Common.kTOUCH_MOVED;
					touchInfo[i].deltaX   = touch.deltaPosition.x;
					touchInfo[i].deltaY   = touch.deltaPosition.y;
					touchInfo[i].X   = touch.position.x;
					touchInfo[i].Y   = touch.position.y;
					break;
					
				case TouchPhase.Stationary:
					touchInfo[i].State    = Common.kTOUCH_STATIONARY;
					break;
					
				default:
					touchInfo[i].State    = Common.kTOUCH_NONE;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Negating int.MinValue overflows back to itself in an unchecked context, so that input comes
	/// back negative.
	/// </summary>
	public static int ABS_INT(int num)
	{
		if(num < 0)
		{
			num = (-num);
		}
		
		return num;
	}

	/// <summary>
	/// -0 and NaN pass through unchanged because neither compares below zero.
	/// </summary>
	public static float ABS_FLOAT(float num)
	{
		if(num < 0)
		{
			num = (-num);
		}
		
		return num;
	}
}
/// <summary>
/// One touch record filled by Common.setTouchInfoProc. The constructor zeroes position, state and
/// ID; the other floats start at 0 by default.
/// </summary>
public class TouchInfo
{
	private float  fX;
	private float  fY;
	private int nState;
	private int nID;
	
	private float  fDeltaX;
	private float  fDeltaY;
	private float  fStartX;	//현재누른좌표
	private float  fStartY;	//현재누른좌표

	/// <summary>
	/// Pos has its own backing vector and is separate from X and Y; setTouchInfoProc does not write
	/// it.
	/// </summary>
	private Vector2 vPos = new Vector2();

	public TouchInfo()
	{
		fX = 0;
		fY = 0;
		nState = 0;
		nID = 0;
	}
	
	public Vector2 Pos {
		get{ 
			return vPos; 
		}
		set {
			vPos = value;
		} 
	}
	public float X {
		get{ 
			return fX; 
		}
		set {  
			fX = value;  
		}
	}
	
	public float Y {
		get{ 
			return fY; 
		}
		set {  
			fY = value;  
		}
	}
	
	public float deltaX {
		get{ 
			return fDeltaX; 
		}
		set {  
			fDeltaX = value;  
		}
	}
	
	public float deltaY {
		get{ 
			return fDeltaY; 
		}
		set {  
			fDeltaY = value;  
		}
	}	
	
	public float startX {
		get{ 
			return fStartX; 
		}
		set {  
			fStartX = value; 
		}
	}
	
	public float startY {
		get{ 
			return fStartY; 
		}
		set {  
			fStartY = value;  
		}
	}	
	
	public int State {
		get{ 
			return nState; 
		}
		set {  
			nState = value;
		}
	}
	public int ID {
		get{ 
			return nID; 
		}
		set {  
			nID = value;
		}
	}
}
