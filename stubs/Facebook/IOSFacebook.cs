// Stand-in for the Facebook SDK's implementation (a sign-in service that can't be had here): it signs
// in a local user whose id and name come from FB_USER_ID (default 1; empty: the user declines) and
// FB_USER_NAME (default Player), answers "me" with that name, and writes posts to standard output.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		string userId;

		public bool IsLoggedIn { get { return userId != null; } }
		public string UserId { get { return userId; } }

		public void Login(string scope, FacebookDelegate callback)
		{
			string id = Environment.GetEnvironmentVariable("FB_USER_ID") ?? "1";
			userId = id == "" ? null : id;
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "is_logged_in", IsLoggedIn }, { "user_id", userId } })));
		}

		public void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData)
		{
			string name = Environment.GetEnvironmentVariable("FB_USER_NAME") ?? "Player";
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", userId }, { "name", name } })));
		}

		public void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
		{
			Console.WriteLine("Facebook post by " + userId + ": " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", userId + "_post" } })));
		}
	}
}
