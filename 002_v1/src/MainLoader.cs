using UnityEngine;
using v1;

/// <summary>
/// Boot object that holds the services the scenes share.
/// </summary>
public class MainLoader : MonoBehaviour
{
	public static MainLoader Instance { get; private set; }

	/// <summary>
	/// The player's gold, kept with the saved user data (read here at boot).
	/// </summary>
	public Wallet Wallet { get; private set; }

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this);
		UserInfoManager.Load();
		Wallet = new Wallet();
		new SwrveConfigManager().Init();
		v2.ads.AdsManager.Init();
	}
}
