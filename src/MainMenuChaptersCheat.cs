/*
 * Each frame, pressing A, S, D, F, G, H or J stores one of seven chapter scene names in the active
 * profile, saves the profile list, then loads the LoadingScreen scene. ProfileManager.Instance and
 * its active profile must exist whenever one of these keys goes down, or setting UnityScene
 * throws.
 */
using UnityEngine;

public class MainMenuChaptersCheat : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The keys are tested with else-if in the order A, S, D, F, G, H, J, so if several go down
        // in one frame only the earliest in that order is acted on.
        if(Input.GetKeyDown(KeyCode.A))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter1";
            // Saving comes before the level load, so the chosen scene name is already written when
            // the scene change starts.
            ProfileManager.Instance.SaveProfilesList();

            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.S))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter2";
            ProfileManager.Instance.SaveProfilesList();
            
            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.D))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter3";
            ProfileManager.Instance.SaveProfilesList();

            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.F))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter4";
            ProfileManager.Instance.SaveProfilesList();

            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.G))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter5FF";
            ProfileManager.Instance.SaveProfilesList();

            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.H))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter6BP";
            ProfileManager.Instance.SaveProfilesList();
            
            Application.LoadLevel("LoadingScreen");
        }
        else if (Input.GetKeyDown(KeyCode.J))
        {
            ProfileManager.Instance.ActiveProfile.UnityScene = "GameChapter7End";
            ProfileManager.Instance.SaveProfilesList();
            
            Application.LoadLevel("LoadingScreen");
        }
	}
}
