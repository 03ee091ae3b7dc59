/*
 * Tints a death particle effect by team: opponents get a white start colour, and every other team
 * gets black.
 */
using ZendaRa.StrategyGameKit;

using UnityEngine;

public class DeathPartcileSelector : MonoBehaviour
{
    public void SetTeamType(TeamType teamType)
    {
        // Writes to the MainModule struct pass through to the particle system.
        ParticleSystem.MainModule mainModule = gameObject.GetComponent<ParticleSystem>().main;
        if (teamType == TeamType.Opponent) 
        {
            mainModule.startColor = new ParticleSystem.MinMaxGradient(Color.white);
        }
        else
        {
            mainModule.startColor = new ParticleSystem.MinMaxGradient(Color.black);
        }
    }
}
