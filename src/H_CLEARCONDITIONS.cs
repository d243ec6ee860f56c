/// <summary>
/// Clear conditions are described by four separate indexes (type, who, what, when), each counted
/// from 0, so the same number means different things depending on which field it sits in.
/// </summary>
public class H_CLEARCONDITIONS
{
    // WHAT BIT
    public const int TYPE_MOVE				    =0;
    /// <summary>
    /// The TYPE_ values are consecutive, 0 to 4, so they cannot be ORed together as bits:
    /// TYPE_BANKRUPT 1 combined with TYPE_COUNT 2 gives 3, which is already TYPE_HAVE_MOST_ASSET.
    /// </summary>
    public const int TYPE_BANKRUPT			    =1;
    public const int TYPE_COUNT 			    =2;
    public const int TYPE_HAVE_MOST_ASSET       =3;
    public const int TYPE_MOST_LAND             =4;

    // WHO	   
    public const int WHO_ME                     =0;
    /// <summary>
    /// WHO_ values run 0 to 3. WHO_ME, TYPE_MOVE, WHAT_MOVE_COUNT and WHEN_TURN are all 0, so a
    /// comparison only means something against a constant from the same group.
    /// </summary>
    public const int WHO_INDEX 			        =1;
    public const int WHO_OPPONENT               =2;
    public const int WHO_ALL                    =3;

    //WHAT	   
    public const int WHAT_MOVE_COUNT            =0;
    /// <summary>
    /// The WHAT_ list holds 30 values, 0 to 29, with no gaps. A new entry takes 30, because
    /// renumbering would change what every existing value refers to.
    /// </summary>
    public const int WHAT_LANDID                =1;
    public const int WHAT_MOVE_PAYCOUNT         =2;
    public const int WHAT_HAVE_CITYCOUNT        =3;
    public const int WHAT_HAVE_CITYBUY          =4;
    public const int WHAT_HAVE_BUYCAPA          =5;
    public const int WHAT_HAVE_LANDMARK         =6;
    public const int WHAT_HAVE_MONEY            =7;
    public const int WHAT_COUNT_BATTLE          =8;
    public const int WHAT_COUNT_BATTLEWIN       =9;
    public const int WHAT_COUNT_BATTLELOSE      =10;
    public const int WHAT_COUNT_GOLDKEY         =11;
    public const int WHAT_COUNT_DOUBLE          =12;
    public const int WHAT_COUNT_SOCIALFUNDPAY   =13;
    public const int WHAT_COUNT_SOCIALFUNDGET   =14;
    public const int WHAT_COUNT_SHUTTLE         =15;
    public const int WHAT_COUNT_PRISON          =16;
    public const int WHAT_COUNT_PRISONSTAY      =17;
    public const int WHAT_COUNT_PRISONESCAPE    =18;
    public const int WHAT_COUNT_OCCUPY_BASE     =19;
    public const int WHAT_HOTPLACE_CITYBUY      =20;
    public const int WHAT_HOTPLACE_LANDMARK     =21;
    public const int WHAT_STEAL_CITY 		    =22;
    public const int WHAT_ASSET_TOP 		    =23;
    public const int WHAT_CITYCOUNT_TOP 	    =24;
    public const int WHAT_HAVE_ATTRACTIONBUY 	=25;
    public const int WHAT_HAVE_COLOR 	        =26;
    public const int WHAT_ARRIVAL_BLOCK 	    =27;
    public const int WHAT_DESTROY_BLOCK 	    =28;
    public const int WHAT_DESTROY_BLOCK_ARRIVAL =29;

    // WHEN
           
    public const int WHEN_TURN                  = 0;
    /// <summary>
    /// WHEN_ values run 0 to 5, with WHEN_EXCEED_TURN_LIMIT the highest. Like the other groups,
    /// they are plain indexes and cannot be combined as flags.
    /// </summary>
    public const int WHEN_TIME                  = 1;
    public const int WHEN_MOVECOUNT             = 2;
    public const int WHEN_EVERYTHING            = 3;
    public const int WHEN_PAYCOUNT              = 4;
    public const int WHEN_EXCEED_TURN_LIMIT     = 5;
};
