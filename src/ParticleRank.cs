using UnityEngine;

/// <summary>
/// Colours the particles of a player's ring or number with that player's ranking colour
/// (ComUtils.GetRankRingColorByPlayer).
/// </summary>
public class ParticleRank : MonoBehaviour
{
    public CPlayer Player { get; private set; }

    public void Init(CPlayer player)
    {
        Player = player;

        var color = new ParticleSystem.MinMaxGradient(ComUtils.GetRankRingColorByPlayer(player));
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
        {
            var main = particle.main;
            main.startColor = color;
        }
    }
}
