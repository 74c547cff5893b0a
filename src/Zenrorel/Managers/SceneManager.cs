/*
 * Lazily creates one shared SceneManager, which loads a scene by the name of a BoomScene value, so
 * MainMenu loads the scene named MainMenu through Unity's scene manager.
 */
namespace Zenrorel.Managers
{
    /// <summary>
    /// Loads the game's scenes through the engine.
    /// </summary>
    public class SceneManager
    {
        public enum BoomScene
        {
            MainMenu
        }

        private static SceneManager instance;

        public static SceneManager Instance
        {
            get
            {
                if( instance == null )
                {
                    instance = new SceneManager();
                }

                return instance;
            }
        }

        public void LoadScene( BoomScene scene, bool fade )
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene( scene.ToString() );
        }
    }
}
