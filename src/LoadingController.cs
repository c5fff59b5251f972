/*
 * Shows the application version with a "V" prefix, or blank text when none is known, then loads
 * scene index 1 right away.
 */
using UnityEngine;


public class LoadingController : MonoBehaviour
{
	public GameObject DownloadButton;
	public UILabel UserMessageLabel;
	public UILabel VersionLabel;
	
	void Start ()
	{
		string Version = UniRate.Instance.applicationVersion;
		
		if(!string.IsNullOrEmpty(Version))
		{
			VersionLabel.text = "V" + Version;
		}
		else
		{
			VersionLabel.text = string.Empty;
		}

		Application.LoadLevel(1);
	}
}
