using UnityEngine;
using UnityEngine.SceneManagement;

namespace CameraShooting
{
	/// <summary>
	/// Start screen. The game data is left as it is, so a continued game keeps what was read.
	/// </summary>
	public class StartSceneController : MonoBehaviour
	{
		public void StartNewGame ()
		{
			SceneManager.LoadScene ("MainGame");
		}
	}
}
