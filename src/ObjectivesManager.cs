/*
 * Keeps the objective queue. On Start, saved PlayerPrefs progress moves finished entries from
 * objectives into completed, then up to simultaneousObjectives entries are taken from the front of
 * objectives into current. AddProgress and SetProgress only touch entries in current, record a
 * completing one in objectiveEarned for the GUI, and save progress under an "objective:" key.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectivesManager : MonoBehaviour {

	public List<Achievement> objectives;

	[HideInInspector]
	public Achievement objectiveEarned;

	public int simultaneousObjectives = 2;

	public List<Achievement> current = new List<Achievement>();
	public List<Achievement> completed = new List<Achievement>();

	public static ObjectivesManager Instance
	{
		get 
		{
			// Looks up the scene object by name on every access, so an active object named
			// ObjectivesManager with this component must exist.
			return GameObject.Find("ObjectivesManager").GetComponent<ObjectivesManager>();
		}
	}


	void Start()
	{
		objectiveEarned = null;

		// Must run before PrepareCurrentObjectives so finished entries are already out of
		// objectives and never become current.
		LoadCompletedObjectives();
		PrepareCurrentObjectives();
	}


	public void AddProgress(string key, int amount)
	{
		Achievement obj = current.Find(a => a.Key == key);
		if(obj != null)
		{
			if(obj.AddProgress(amount)){
				Complete(obj);	
			}  
			if(obj.saveBeforeEarn || obj.Earned){
				SaveObjectiveProgress(obj);
			}
		}
	}

	public void SetProgress(string key, int amount)
	{
		Achievement obj = current.Find(a => a.Key == key);
		if(obj != null)
		{
			if(obj.SetProgress(amount))
			{
				Complete(obj);
			}
   			if(obj.saveBeforeEarn || obj.Earned){
				SaveObjectiveProgress(obj);
			}
		}
	}

	void LoadCompletedObjectives()
	{
		var completedToAdd = new List<Achievement>();

		foreach(Achievement obj in objectives)
		{
			obj.SetProgress(PlayerPrefs.GetFloat("objective:" + obj.Key));
			if(obj.Earned)
			{
				completedToAdd.Add(obj);
			}
		}

		// Removal happens in a second loop because changing objectives while foreach walks it
		// would throw.
		foreach(Achievement obj in completedToAdd)
		{
			objectives.Remove(obj);
			completed.Add(obj);	
		}
	}

	void PrepareCurrentObjectives()
	{
		for(int i = 0; i < simultaneousObjectives; i++)
			Next();
	}


	void Complete(Achievement achievement)
	{
		objectiveEarned = achievement;
	}

	void Next()
	{
		if(objectives.Count > 0)
		{
			current.Add(objectives[0]);
			objectives.RemoveAt(0);	
		}
	}

	void SaveObjectiveProgress(Achievement achievement){
		PlayerPrefs.SetFloat("objective:" + achievement.Key, achievement.currentProgress);
		PlayerPrefs.Save();
	}

}
