// Stand-in for the Facebook SDK for Unity (a sign-in service that can't be had here): the FB calls
// that the game makes, handed on to the IFacebook that the game's IOSFacebookLoader supplies.
using System.Collections.Generic;
using Facebook;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public FBResult(string text) { Text = text; }

	public string Text { get; private set; }
}

public static class FB
{
	static IFacebook facebook;
	static InitDelegate onInitComplete;

	public static bool IsLoggedIn { get { return facebook != null && facebook.IsLoggedIn; } }
	public static string UserId { get { return facebook.UserId; } }

	// The loader hands its implementation back through OnDllLoaded when it starts.
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
	{
		FB.onInitComplete = onInitComplete;
		FBComponentFactory.GetComponent<IOSFacebookLoader>(IfNotExist.AddNew);
	}

	internal static void OnDllLoaded(IFacebook implementation)
	{
		facebook = implementation;
		onInitComplete();
	}

	public static void Login(string scope, FacebookDelegate callback) { facebook.Login(scope, callback); }

	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
	{
		facebook.API(query, method, callback, formData);
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		facebook.Feed(toId, link, linkName, linkCaption, linkDescription, picture, mediaSource, actionName, actionLink, reference, properties, callback);
	}
}
