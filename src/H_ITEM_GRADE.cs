/// <summary>
/// Grade values must match the grade column of the item CSV table.
/// </summary>
public class H_ITEM_GRADE
{
	// 아이템 등급(반드시 아이템 CSV테이블의 등급값과 매칭처리해 줘야함)
	public const int GRADE_C = 1;
	public const int GRADE_B = 2;
	public const int GRADE_A = 3;
	public const int GRADE_S = 4;
	public const int GRADE_SS = 5;
	public const int GRADE_SSS = 6;
	public const int GRADE_R = 7;       // salesman전용

	// 보물 마크 등급
	public const int COMMON = 1;
	public const int UNCOMMON = 2;	
	public const int MAGIC = 3;
	public const int MYSTERY = 4;
	public const int LEGEND = 5;
	public const int ANCIENT = 6;
	public const int MYTH = 7;

	public const int GRADE_1STAR = 1;
	public const int GRADE_2STAR = 2;
	public const int GRADE_3STAR = 3;
	public const int GRADE_4STAR = 4;
	public const int GRADE_5STAR = 5;

	// 별 안나오는 등급 1<값 아무튼 1이상의값
	public const int NONE_1 = 20;
	public const int NONE_2 = 21;
	public const int NONE_3 = 22;
	public const int NONE_4 = 23;

}
