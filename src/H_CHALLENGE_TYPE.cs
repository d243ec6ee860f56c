/// <summary>
/// Challenge kind codes 1 to 4; CHALL_HERO and CHALL_HERO2 both equal 2.
/// </summary>
public class H_CHALLENGE_TYPE {
    public const int CHALL_COLABO			    = 1;
    public const int CHALL_HERO				    = 2;
    public const int CHALL_HERO2			    = 2;
    public const int CHALL_CHAR				    = 3;
    public const int CHALL_OOPARTS			    = 4;    
};
