/*
 * Data shape for a created-users response: Created wraps a Users list with each user's bankrupt
 * flag, plague flag, id, money, board position and team.
 */
using System.Collections.Generic;
using UnityEngine;

//응답:^createUsers {"Created":{"Users":[{"Bankrupt":1,"HasPlague":1,"Id":1,"Money":29999600,"Pos":41,"TeamId":0}]}}
// 파산자 유저 정보
public class ResponseCommonCreateUsers
{
	public Response Created;

    [System.Serializable]
    public class UserData
    {
        public int Bankrupt;
        public int HasPlague;
        public long Id;
        public int Money;
        public int Pos;
        public int TeamId;
    }

    [System.Serializable]
	public class Response
    {
        public List<UserData> Users;
    }
}
