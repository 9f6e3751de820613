/*
 * Opens the URL held in moreApps_url through Application.OpenURL and logs that it did.
 */
using UnityEngine;

public class MoreApps_Invoke : MonoBehaviour {
    public string moreApps_url ="https://moreapps.example/developer";
    public void OpenMoreAppsURL(){
	        Application.OpenURL(moreApps_url);
	        print("moreApps_url Invoked");
	}
}
