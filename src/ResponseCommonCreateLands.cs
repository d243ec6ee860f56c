/*
 * Data shape for a created-lands response: Created wraps a Lands list whose entries carry block
 * index, levels, color, owner, toll and a list of effects.
 */
using System;
using System.Collections.Generic;

// | 응답.^createLands {"Created":{"Lands":[{"BlockIdx":176,"BuildLevel":0,"CntTimes":0,"ColorIdx":3,"ConstLevel":2,"Destroyed":0,"Id":364,"Lock":0,"OwnerId":1,"Toll":1}]}}
// 중립 랜드
public class ResponseCommonCreateLands
{
	public Response Created;


	[Serializable]
	public class LandData
	{
		public int BlockIdx;
		public int BuildLevel;
		public int CntTimes;
		public int ColorIdx;
		public int ConstLevel;
		public int Destroyed;
		public int Id;
		public int Lock;
		/// <summary>
		/// OwnerId is a long, as the user ids in the other responses are.
		/// </summary>
		public long OwnerId;
		public int Toll;
		public List<EffectData> Effects;

		[Serializable]
		public class EffectData
		{
			public int Id;
			public int Kind;
			public int refId;
		}
	}

	[Serializable]
	public class Response
	{
		public List<LandData> Lands;
	}
}
