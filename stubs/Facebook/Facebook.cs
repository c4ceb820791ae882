// Stand-in for the Facebook SDK for Unity (a sign-in service that can't be had here): the types in
// namespace Facebook that the game's scripts and its IOSFacebookLoader use.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public enum IfNotExist { AddNew, ReturnNull }

	public interface IFacebook
	{
		bool IsLoggedIn { get; }
		string UserId { get; }
		void Login(string scope, FacebookDelegate callback);
		void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData);
		void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback);
	}

	// A platform's loader names its implementation; it is handed to FB when the loader starts.
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start() { FB.OnDllLoaded(fb); }
	}

	// Keeps the SDK's components on one shared object that outlives the scenes.
	public class FBComponentFactory
	{
		static GameObject facebookGameObject;

		public static T GetComponent<T>(IfNotExist ifNotExist) where T : MonoBehaviour, new()
		{
			if (facebookGameObject == null)
			{
				facebookGameObject = new GameObject("FacebookObject");
				Object.DontDestroyOnLoad(facebookGameObject);
			}
			T component = facebookGameObject.GetComponent<T>();
			if (component == null && ifNotExist == IfNotExist.AddNew) component = facebookGameObject.AddComponent<T>();
			return component;
		}
	}
}
