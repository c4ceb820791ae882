/*
 * Checks sharing and the online ranking. The first share click signs in and a later one posts the
 * score, and a game over sends the score and name to the server. The Ranking scene then lists
 * those entries by descending score and, without a server, keeps the names and scores saved in
 * PlayerPrefs.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

// Facebook sign-in and sharing through its stand-in, and the score server's stand-in on localhost:3000.
public class OnlineTests : GameTest
{
	[Fact]
	public void ShareLogsInWhenSignedOutAndPostsTheScoreWhenSignedIn()
	{
		// An empty FB_USER_ID leaves the game signed out; the id is set before the first share
		// click so that click can sign in.
		Environment.SetEnvironmentVariable("FB_USER_ID", "");
		Load("MainMenu");
		Do("frames 1");
		Assert.False(FB.IsLoggedIn);
		Environment.SetEnvironmentVariable("FB_USER_ID", "42");
		// Console output is captured to check the post text, and the finally block restores the
		// console even if an assert inside fails.
		TextWriter console = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Do("click share");
			Assert.True(FB.IsLoggedIn);
			Assert.DoesNotContain("Facebook post", output.ToString());
			ScoreManager.score = 70;
			Do("click share");
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Facebook post by 42: Pigeon Simulator | I Just do 70 Points in Pigeon Simulator", output.ToString());
	}

	[Fact]
	public void ANewRecordSentFromGameOverShowsInTheRankingWithItsNameInScoreOrder()
	{
		using (HttpListener server = ScoreServer.Start("http://localhost:3000/"))
		using (var client = new HttpClient())
		{
			// Scores of 300 and 100 are posted first, so the game's 200 lands between them and the
			// fourth row stays empty.
			client.GetStringAsync("http://localhost:3000/api/1/pigeonsimulator/9/Bo/300/Android").Wait();
			client.GetStringAsync("http://localhost:3000/api/1/pigeonsimulator/8/Cy/100/Android").Wait();
			Environment.SetEnvironmentVariable("FB_USER_NAME", "Ada Lovelace");
			Play();
			ScoreManager.AddScore(200);
			Find("player").SendMessage("Hit");
			Do("frames 3");
			// The name is taken from FB_USER_NAME and stored as myName.
			Assert.Equal("Ada Lovelace", PlayerPrefs.GetString("myName"));
			Do("click scores", "frames 2");
			Assert.Equal(new[] { "Bo", "300", "Ada Lovelace", "200", "Cy", "100", "", "" },
				new[] { Text("first_name"), Text("first_score"), Text("second_name"), Text("second_score"), Text("third_name"), Text("third_score"), Text("fourth_name"), Text("fourth_score") });
		}
	}

	[Fact]
	public void WithNoServerTheRankingStaysAsItWas()
	{
		// No server is started, so the saved first name and score stay shown as they were.
		PlayerPrefs.SetString("firstName", "Bo");
		PlayerPrefs.SetString("firstScore", "300");
		Load("Ranking");
		Do("frames 3");
		Assert.Equal("Bo", Text("first_name"));
		Assert.Equal("300", Text("first_score"));
	}
}
