/*
 * An asset exposing SceneManager loads to inspector events, by scene name or build index. Single
 * loads replace the open scenes, while additive loads open the new scene alongside them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[CreateAssetMenu(menuName = "Utility/Scene Utility")]
public class SceneUtility : ScriptableObject
{
    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void LoadScene(int sceneBuildIndex)
    {
        SceneManager.LoadScene(sceneBuildIndex);
    }

    public void LoadSceneAdditive(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }

    public void LoadSceneAdditive(int sceneBuildIndex)
    {
        SceneManager.LoadScene(sceneBuildIndex, LoadSceneMode.Additive);
    }
}
