/*
 * Slows or stops characters by setting each one's TimeScale across the loader's player and
 * opponent team lists, optionally sparing the characters passed in.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class TimeController : MonoBehaviour
{   
    /// <summary>
    /// StrategyGameKit中造成时间减缓的是因为每个Character的timeScale变化造成的，所以固定某些物体的时间只需将其他Character的timeScale设置为0
    /// patams:不需要该character的速度
    /// </summary>
    public void PauseWorld(params Character[] character)
    {
        // Pausing is ChangeWorldSpeed with 0, so the listed characters keep moving.
        ChangeWorldSpeed(0, character);
    }
    /// <summary>
    /// A call with no arguments picks this overload, which stops every member of both teams.
    /// </summary>
    public void PauseWorld()
    {
        for (int i = 0; i < CharacterLoader.Instance.PlayerTeamList.Count;i++)
        {
            CharacterLoader.Instance.PlayerTeamList[i].TimeScale = 0;
        }
        for(int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
        {
            CharacterLoader.Instance.OpponentTeamList[i].TimeScale = 0;
        }
    }

    /// <summary>
    /// A team is changed only when at least one passed character belongs to it. With one player
    /// character passed, every other player member gets newTimeScale and opponents keep theirs.
    /// With no characters passed, nothing changes.
    /// </summary>
    public void ChangeWorldSpeed(float newTimeScale, params Character[] character)
    {
        for (int i = 0; i < CharacterLoader.Instance.PlayerTeamList.Count; i++)
        {   
            for (int j = 0; j < character.Length; j++)
            {
                if (character[j].TeamType == TeamType.Opponent)
                    continue;
                if (System.Array.IndexOf(character, CharacterLoader.Instance.PlayerTeamList[i]) < 0)
                {
                    CharacterLoader.Instance.PlayerTeamList[i].TimeScale = newTimeScale;
                }
            }
        }
        for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
        {
            for (int j = 0; j < character.Length; j++)
            {
                if (character[j].TeamType == TeamType.Player)
                    continue;
                if (System.Array.IndexOf(character, CharacterLoader.Instance.OpponentTeamList[i]) < 0)
                {
                    CharacterLoader.Instance.OpponentTeamList[i].TimeScale = newTimeScale;
                }
            }
               
        }
    }

    /// <summary>
    /// Sets every member of both teams back to 1.
    /// </summary>
    public void ReturnNormal(params Character[] character)
    {
        for (int i = 0; i < CharacterLoader.Instance.PlayerTeamList.Count; i++)
        {
            CharacterLoader.Instance.PlayerTeamList[i].TimeScale = 1;
        }
        for (int i = 0; i < CharacterLoader.Instance.OpponentTeamList.Count; i++)
        {
            CharacterLoader.Instance.OpponentTeamList[i].TimeScale = 1;
        }
    }
}
