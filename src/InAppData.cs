using System;

/// <summary>
/// 인앱 캐쉬 데이터
/// </summary>
[Serializable]
public struct InApp_CashData
{
   /// <summary>
   /// Serialized by field name, so renaming a field stops it matching stored data.
   /// </summary>
   public int Index; //번호
   public int Hit; //팔린 횟수
   public int Price_Won; //가격 원화
   public float Price_Tire; //가격 유로
   public int Amount; //지급량
   public int Bonus; //충전 보너스
   public string Iap_Code; //인앱 코드
}

/// <summary>
/// 인앱 주사위 데이터
/// </summary>
[Serializable]
public struct InApp_DiceData
{
   public int Index; //번호
   public int Hit; // 팔린 횟수
   public int Pricce_Gem;
   public int Amount; //지급량
   public int Bonus; //충전 보너스
}

/// <summary>
/// 인앱 구슬 데이터
/// </summary>
[Serializable]
public struct InApp_MarbleData
{
   public int Index; //번호
   public int Hit; //팔린 횟수
   public int Price_Gem; //가격
   public int Amount; //지급량
   public int Bonus; //충전 보너스
}

/// <summary>
/// 인앱 캐릭뱔 뽑기 데이터
/// </summary>
[Serializable]
public struct InApp_CharacterBallData
{
   public int Index; //번호
   /// <summary>
   /// Holds two prices, in marbles and in gems, and has no Bonus field, unlike the other item
   /// structs.
   /// </summary>
   public int Price_Marble;
   public int Price_Gem;
   public int Hit;//팔린 횟수
   public int Amount; //지급량
}
