/*
 * Talks to a local leaderboard HTTP service. Get downloads the top scores, parses the JSON and
 * caches the first five names and scores in PlayerPrefs. It then sends GetLeaderScore so display
 * code on the same GameObject can refresh. SetScore submits a score in the URL path together with
 * the Facebook user id and the name cached under myName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class Request : MonoBehaviour {

	public ArrayList scoresList;

	public Hashtable h;

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {          
          JSONNode answer = JSON.Parse(www.data);
          // Expects game.hash to be an array of entries that hold name and score. Entries past the
          // fifth are logged but not stored.
          JSONNode scores = answer["game"]["hash"];
          int count = answer["game"]["hash"].Count;

          scoresList = new ArrayList();

		        for (int i=0; i<count; ++i) {
					print("dentro do request");
					print(scores[i]["name"]);
					print(scores[i]["score"]);
					Debug.Log(scores[i]);

					if(i == 0){
						PlayerPrefs.SetString("firstScore", scores[i]["score"]);
						PlayerPrefs.SetString("firstName", scores[i]["name"]);
					}
					else if(i == 1){
						PlayerPrefs.SetString("secondScore", scores[i]["score"]);
						PlayerPrefs.SetString("secondName", scores[i]["name"]);
					}
					else if(i == 2){
						PlayerPrefs.SetString("thirdScore", scores[i]["score"]);
						PlayerPrefs.SetString("thirdName", scores[i]["name"]);
					}
					else if(i == 3){
						PlayerPrefs.SetString("fourthScore", scores[i]["score"]);
						PlayerPrefs.SetString("fourthName", scores[i]["name"]);
					}
					else if(i == 4){
						PlayerPrefs.SetString("fifthScore", scores[i]["score"]);
						PlayerPrefs.SetString("fifthName", scores[i]["name"]);
					}
		        }
				// Runs only after a successful download, so receivers reread a fresh cache. On
				// error nothing is cached or refreshed.
				SendMessage("GetLeaderScore", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }    
	}

	public void SetScore(int score) {
		// If this name callback has not run yet, the URL below uses a name cached by an earlier
		// call, or an empty string.
		FB.API("me?fields=name", Facebook.HttpMethod.GET, NameCallBack, null);

		// Escaping stops spaces or slashes in the name from splitting the path segments.
		String escapedName = Uri.EscapeDataString(PlayerPrefs.GetString("myName"));

		String url = "http://localhost:3000/api/1/pigeonsimulator/" + FB.UserId + "/" + escapedName + "/" + score + "/" + Application.platform;
		WWW www = new WWW(url);

		StartCoroutine(WaitForRequestSet(www));
	}

	IEnumerator WaitForRequestSet(WWW www)
    {
        yield return www;

        // check for errors
        if (www.error == null)
        {
            Debug.Log("WWW OK: " + www.data);
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);
        }    
	}

	void NameCallBack(FBResult result)
	{
		var dict = Facebook.MiniJSON.Json.Deserialize(result.Text) as IDictionary;
		String name = dict["name"].ToString();

		// Saved under myName so the next SetScore can include it in its URL.
		PlayerPrefs.SetString("myName", name);
	}

    public void Get()
    {
        string url = "http://localhost:3000/api/pigeonsimulator/10";
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));        
    }
}
