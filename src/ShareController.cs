/*
 * Keeps the first instance as a static singleton and, on the iPhone player only, passes a message
 * and this object's name to a native share view.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ShareController : MonoBehaviour
{
	private static ShareController sharedInstance;

	void Awake()
	{
		if (sharedInstance == null)
		{
			sharedInstance = this;
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	public static ShareController SharedController()
	{
		return sharedInstance;
	}

	public void ShowView(string message)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			showShareView(gameObject.name, message);
		}
	}

	/// <summary>
	/// __Internal resolves from native code linked into the iOS build, which is why ShowView checks
	/// the platform.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void showShareView(string gameobjectName, string message);
}
