/*
 * Signs the player into Google Play Games. Start turns on debug logging and activates the
 * platform, and a click calls Authenticate, whose callback routes to SignInSucceed or to the empty
 * SignInFailed.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Singin : MonoBehaviour {

    // Use this for initialization
    void Start () {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
    }

    // Update is called once per frame
    void Update () {
	}

    void OnClick()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            signResult(success);
        });
    }

    void signResult(bool success)
    {
        if (success)
        {
            SignInSucceed();
        }
        else
        {
            SignInFailed();
        }
    }

    public void SignInFailed()
    {
    }

    public void SignInSucceed()
    {
        // The user name is stored before DataManager.Signin runs, so it is already set when that
        // method is called.
        DataManager.instance.m_NickName = Social.localUser.userName;
        gameObject.SetActive(false);
        DataManager.instance.Signin();
    }
}
