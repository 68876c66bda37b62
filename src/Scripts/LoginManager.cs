/*
 * Keeps this object across scene loads. Outside the Windows editor it runs a coroutine that calls
 * the game service manager's Connect once, waits one fixed update, then ends.
 */
using SA.Common.Pattern;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LoginManager : MonoBehaviour
{
	public PrefsManager PM;
	bool notlogin = true;
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		if (Application.platform == RuntimePlatform.WindowsEditor) //윈도우 에디터에서는 소셜네트워크 서비스를 할수 없으면 리턴
		{
			return;
		}
		StartCoroutine("Startthread");
	}


	IEnumerator Startthread()
	{
		while (notlogin)
		{

			if (notlogin)
			{
				Singleton<UM_GameServiceManager>.Instance.Connect();
				notlogin = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}
