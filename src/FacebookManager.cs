using UnityEngine;
using System.Collections.Generic;

public class FacebookManager : MonoBehaviour {
	
	private static List<object> scores = null;
	private GUIText firstRank;
	private GUIText firstNameFB;
	private GUIText firstScoreFB;
	private static List<object> scoresFacebook;
	
	public string productWebPage = "http://www.game-site.example";
	public string imgToUsingInShare = "http://www.valtania.com/assets/images/pombo.png";

	//------------------------------------- facebook
	public void CallFBInit(){
		FB.Init(OnInitComplete, OnHideUnity, null);
	}
	private void OnInitComplete(){
		FB.Login("email,publish_actions", LoginCallback); // certifique que a permissão foi dada III 
	}
	private void OnHideUnity(bool isGameShown){
	}
	
	public void LoginCallback(FBResult result){		
	}
	
	private void LogCallback(FBResult response){
	}
	
	 public void LoggIn (){
		FB.Login("email,publish_actions", LoginCallback);	// esse override que chama a logica de publicação
	 }
	
	 public void CallFBFeed (){
		if (FB.IsLoggedIn){
			FB.Feed(
					string.Empty, // toId Id do recebedor, caso seja vazio é para o proprio usuario. deve comecar com /
					productWebPage, // link a ser compartilhado
					"Pigeon Simulator", // Titulo do Post
					"I Just do " + ScoreManager.score.ToString() + " Points in Pigeon Simulator",
					"Try Pigeon Simulator",
					imgToUsingInShare, // imagem
					string.Empty,
					string.Empty,
					string.Empty,
					string.Empty,
					null,
					LogCallback
				);	
			return;
		} else {
			FB.Login("email,publish_actions", LoginCallback);	// esse override que chama a logica de publicação
		}
	}
}
