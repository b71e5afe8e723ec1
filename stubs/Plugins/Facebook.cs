// Stand-ins for the Facebook SDK (FB) and the native plugin's SPFacebook: they sign in, and log
// posts and feeds, answering them as done.
using System;
using System.Collections.Generic;
using UnityEngine;

public class FBResult
{
    public string Error;
    public string Text = "";
}

public class FBPostResult
{
    public bool IsSucceeded;
    public string PostId;
}

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public static class FB
{
    public static bool IsLoggedIn { get; private set; }

    public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
    {
        Debug.Log("FB.Init");
        onInitComplete();
    }

    public static void Login(string scope, FacebookDelegate callback)
    {
        Debug.Log("FB.Login " + scope);
        // Sign-in always succeeds at once with no error here, unlike the Facebook SDK, where the
        // user can cancel or the login can fail.
        IsLoggedIn = true;
        callback(new FBResult());
    }

    public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
    {
        Debug.Log("FB.Feed " + link + " " + linkName);
        callback?.Invoke(new FBResult());
    }
}

public class SA_Singleton<T> where T : class, new()
{
    static T _instance;
    public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public class SPFacebook : SA_Singleton<SPFacebook>
{
    public event Action OnInitCompleteAction;
    public event Action<FBResult> OnAuthCompleteAction;
    public event Action<FBPostResult> OnPostingCompleteAction;
    public bool IsLoggedIn { get; private set; }
    int posts;

    public void Init()
    {
        Debug.Log("SPFacebook.Init");
        OnInitCompleteAction?.Invoke();
    }

    public void Login(string scopes)
    {
        Debug.Log("SPFacebook.Login " + scopes);
        IsLoggedIn = true;
        OnAuthCompleteAction?.Invoke(new FBResult());
    }

    public void Logout() { Debug.Log("SPFacebook.Logout"); IsLoggedIn = false; }

    public void Post(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
        string actionName, string actionLink, string reference)
    {
        Debug.Log("SPFacebook.Post " + link + " " + linkName.Replace(Environment.NewLine, " "));
        OnPostingCompleteAction?.Invoke(new FBPostResult { IsSucceeded = true, PostId = "post" + (++posts) });
    }

    /// <summary>Forgets the sign-in and the handlers, for a new start of the player.</summary>
    public void Reset()
    {
        IsLoggedIn = false;
        OnInitCompleteAction = null; OnAuthCompleteAction = null; OnPostingCompleteAction = null;
    }
}
