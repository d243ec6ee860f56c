/*
 * Keeps a list of teams of players and answers which team a player is on and whether two players
 * share a team. RequestToCreateTeam builds a team from a player list, and RequestToAddTeam stores
 * it; RequestToAddTeam drops null or empty teams and creates the list on first use. Reset starts a
 * fresh empty list. Lookups return false or 0 when no team list exists or no team holds the
 * player.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class CTeam
{
    public int nTeam = 0;

    public CTeam() {}

    public List<CPlayer> Members { get; set; }

    public bool HasMembers()
    {
        return (Members != null) && (Members.Count > 0);
    }

    public bool IsOfMembers(CPlayer _p)
    {
        if (Members == null)
        {
            return false;
        }

        return Members.Contains(_p);
    }

    /// <summary>
    /// True when both teams have the same member count and each contains every member of the other,
    /// so order does not matter: {A,B} equals {B,A}.
    /// </summary>
    public bool Equals(CTeam _obj)
    {
        if ((_obj == null) || (Members == null) || (_obj.Members == null)
            || (Members.Count != _obj.Members.Count))
        {
            return false;
        }

        foreach (var _p in Members)
        {
            if (!_obj.Members.Contains(_p))
            {
                return false;
            }
        }

        foreach (var _p in _obj.Members)
        {
            if (!Members.Contains(_p))
            {
                return false;
            }
        }

        return true;
    }

}

public class TeamMGR : SingletonGO<TeamMGR>
{

    public bool isTeamPVP { get; set; }

    public List<CTeam> Teams { get; set; }

    public void Reset()
    {
        Teams = new List<CTeam>();
    }

    public void RequestToAddTeam(List<CPlayer> _players, int team)
    {
        RequestToAddTeam(RequestToCreateTeam(_players, team));
    }

    public void RequestToAddTeam(CTeam _team)
    {
        if ((_team == null) || (!_team.HasMembers()))
        {
            return;
        }

        if (Teams == null)
        {
            Teams = new List<CTeam>();
        }

        // CTeam does not overload ==, so this is a reference check: only the same instance is
        // skipped, not a different team with equal members.
        CTeam find = Teams.Find(_item => _item == _team);

        if (find != null)
        {
            return;
        }

        Teams.Add(_team);
    }

    public CTeam RequestToCreateTeam(List<CPlayer> _players, int team)
    {
        CTeam _team = null;

        if ((_players == null) || (_players.Count < 1))
        {
            return _team;
        }

        // The team keeps the given list instance as its Members.
        return new CTeam()
        {
            Members = _players,
            nTeam = team
        };
    }

    public bool IsTeammates(CPlayer _p1, CPlayer _p2)
    {
        if (Teams == null)
        {
            return false;
        }

        CTeam find = Teams.Find(_item => _item.IsOfMembers(_p1));

        if (find == null)
        {
            return false;
        }

        return find.IsOfMembers(_p2);
    }

    public int WhatTeam(CPlayer p)
    {
        if (Teams == null)
        {
            return 0;
        }

        CTeam find = Teams.Find(_item => _item.IsOfMembers(p));

        if (find == null)
        {
            return 0;
        }

        return find.nTeam;
    }
}
