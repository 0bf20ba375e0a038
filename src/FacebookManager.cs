/*
 * Wraps the Facebook Unity SDK in one persistent component that initializes the SDK, reports app
 * activation, and chains initialization, login with publish permission and feed sharing. Each step
 * runs inside the completion callback of the step before it. Instance finds or creates the
 * component. Awake keeps the first copy and destroys any later ones.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FacebookManager : MonoBehaviour {

    // Singleton
    private FacebookManager() { }

    private static FacebookManager instance;
    /// <summary>
    /// Lazily resolves the singleton. It uses an existing component from the scene, or else creates
    /// a new GameObject holding one, and marks that object to survive scene loads.
    /// </summary>
    public static FacebookManager Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<FacebookManager>();
                if (instance == null) {
                    var go = new GameObject("FacebookManager");
                    instance = go.AddComponent<FacebookManager>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    /// <summary>
    /// The first copy to wake becomes the singleton and starts SDK initialization. Any other copy
    /// destroys its whole GameObject, so only one manager remains across scenes.
    /// </summary>
    private void Awake( ) {
        if( instance == null ) {
            instance = this;
            DontDestroyOnLoad(this);
            Initialize();
        }
        else if( this != instance ) {
            Destroy(this.gameObject);
        }
    }

    private void Initialize() {
        Initialize(null);
    }

    /// <summary>
    /// onInitialize runs only after a fresh FB.Init completes. When the SDK is already initialized,
    /// only ActivateApp runs and the callback is not invoked.
    /// </summary>
    private void Initialize(Action onInitialize) {
        if( FB.IsInitialized ) {
            FB.ActivateApp();
        }
        else {
            FB.Init(
                () => {
                    FB.ActivateApp();
                    if (onInitialize != null) {
                        onInitialize();
                    }
                }
            );
        }
    }

    /// <summary>
    /// Unity calls this with pause false when the app resumes, so initialization runs again and
    /// ActivateApp is reported on every resume.
    /// </summary>
    public void OnApplicationPause( bool pause ) {
        if( !pause ) {
            Initialize();
        }
    }

    /// <summary>
    /// onLogin runs only when the login result is not cancelled. When the SDK is not ready, the
    /// same login request is deferred into the initialization callback.
    /// </summary>
    public void LoginWithPublishPermissions(Action onLogin) {
        if ( FB.IsInitialized ) {
            FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" },
                result => {
                    if (!result.Cancelled) {
                        onLogin();
                    }
                }
            );
        }
        else {
            Initialize(
                () => FB.LogInWithPublishPermissions(new List<string>() { "publish_actions" },
                    result => {
                        if (!result.Cancelled) {
                            onLogin();
                        }
                    }
                )
            );
        }
    }

    /// <summary>
    /// Both branches build the same feed post. Without a logged-in user the post waits for login,
    /// so a cancelled login posts nothing. The Uri constructor throws on a malformed link or
    /// picture string.
    /// </summary>
    public void Share( string link, string linkName, string linkCaption, string linkDescription, string picture ) {
        if ( FB.IsLoggedIn ) {
            Uri contentURL = new Uri(link);
            FB.FeedShare(String.Empty, contentURL, linkName, linkCaption, linkDescription, new Uri(picture), String.Empty,
                result => {
                    Debug.Log(result.RawResult);
                }
            );
        }
        else {
            LoginWithPublishPermissions(
                () => {
                    Uri contentURL = new Uri(link);
                    FB.FeedShare(String.Empty, contentURL, linkName, linkCaption, linkDescription, new Uri(picture), String.Empty,
                        result => {
                            Debug.Log(result.RawResult);
                        }
                    );
                }
            );
        }
    }

}
