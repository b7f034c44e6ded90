using UnityEngine;

public class AdmobInterstitial : MonoBehaviour
{
	private static AdmobInterstitial s_Controller;
	private static AndroidJavaObject jo;
	public static string InterUnit_Id = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
	private static int iTime;

	public bool showInterstitial = true; 

	public virtual void Awake ()
	{
		s_Controller = this; 
		// Runs before Update, so jo is non-null when polled.
		jo = new AndroidJavaObject ("com.example.googleplayplugin.playads");
		jo.Call ("playintads",InterUnit_Id );
	}

	public virtual void Update ()
	{
		// Polled every frame; the showInterstitial check and its reset before displaying ensure the
		// interstitial is shown at most once per component instance.
		if (jo.Call<bool> ("isInterstitialLoaded") == true && showInterstitial == true) {
			showInterstitial = false;
			jo.Call ("displayInterstitial");
		} 
	}

}
