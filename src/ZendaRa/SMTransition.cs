/*
 * The component of a scene transition prefab. SMSceneManager sets screenId right after
 * instantiating the prefab; on its first frame the transition loads that scene, which also
 * removes the transition object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZendaRa
{
    public class SMTransition : MonoBehaviour
    {
        public string screenId;

        private void Start()
        {
            SceneManager.LoadScene(screenId);
        }
    }
}
