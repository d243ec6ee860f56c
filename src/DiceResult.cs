/*
 * Holds one roll's dice values for a player and answers questions about them. The constructor
 * records the player and turn data, and SetValues fills in the values with an event state. The
 * properties expose the values as boxed parameter arrays, or check readiness and doubles.
 */
using System;
using System.Collections.Generic;

public sealed class DiceResult
{
    private CPlayer m_player;

    public DiceResult(CPlayer player, int turnCount, int phaseCount, int diceStepType)
    {
        m_player = player;
        TurnCount = turnCount;
        DiceStepType = diceStepType;
    }

    public int TurnCount { get; set; }

    public List<int> Values { get; set; }

    public int DiceEventState { get; set; }

    public int DiceStepType { get; set; }

    public void SetValues(List<int> _values, int DEState)
    {
        DiceEventState = DEState;
        Values = _values;
    }

    public object[] ValuesAsParameters
    {
        get
        {
            var parameters = Values.ConvertAll(new Converter<int, object>((_item) => { return _item; })).ToArray();
            return parameters;
        }
    }

    public object[] ReverseValuesAsParameters
    {
        get
        {
            // Each value is boxed, then negated: [3, 5] becomes [-3, -5].
            var parameters = Values.ConvertAll(new Converter<int, object>((_item) => { return _item; })).ToArray();
            for (int i = 0; i < parameters.Length; i++)
            {
                parameters[i] = (int)parameters[i] * -1;
            }

            return parameters;
        }
    }

    public bool IsReady
    {
        get
        {
            return m_player != null && Values != null && Values.Count > 0;
        }
    }

    public bool IsReadyForNonUser
    {
        get
        {
            // True only for a ready result whose player is a CNetPlayer that is not the user
            // player.
            if (!IsReady)
                return false;

            if (m_player is CNetPlayer)
                return !((CNetPlayer)m_player).IsUserPlayer;

            return false;
        }
    }

    public CPlayer Player { get { return m_player; } }

    // 주사위를 던지기 전까지 참조 되면 안됨.
    public bool IsDouble
    {
        get
        {
            var values = this.Values;

            if (values == null || values.Count <= 1)
                return false;

            //값이 두번 나오면 더블
            int tripleChecker = 1;
            for (int i = 0; i < values.Count; ++i)
            {
                var value = values[i];

                for (int j = 0; j < values.Count; ++j)
                {
                    if (i == j)
                        continue;

                    if (value == values[j])
                    {
                        tripleChecker++;
                    }
                }
            }

            return tripleChecker >= 2 ? true : false;
        }
    }
}
