/*
 * Turns game events into progress on named objectives in ObjectivesManager. Most Add methods
 * advance several objectives by the same amount and then record the hit per target type, so the
 * first hit of each type counts toward the variety objectives. The special, catOnAir and
 * catapultBoyEscaped flags, set from outside, decide whether the special-target, cat-on-air and
 * first-catapult-boy-death objectives advance.
 */
using UnityEngine;
using System.Collections.Generic; // para usar o Dictionary

public class ObjectivesController : MonoBehaviour {

	public static ObjectivesController Instance {
		get {
			// Looks the object up by name on every access, so a scene object named
			// ObjectivesController must carry this component.
			return GameObject.Find("ObjectivesController").GetComponent<ObjectivesController>();
		}
	}

	private bool special;
	private bool catOnAir;
	private bool catapultBoyEscaped;
	private Dictionary<string, int> targetsHit;

	// Use this for initialization
	void Start () {
		// AddTargets, AddCatapultBoys and AddCats need this dictionary, so they must not run
		// before Start.
		targetsHit = new Dictionary<string, int>();
	}

	public void SetSpecial(bool value) {
		special = value;
	}

	public void SetCatOnAir(bool value) {
		catOnAir = value;
	}

	// Points
	public void AddPoints(int value) {
		ObjectivesManager.Instance.AddProgress("500_points", value);
		ObjectivesManager.Instance.AddProgress("1000_points", value);
		ObjectivesManager.Instance.AddProgress("1500_points", value);
		ObjectivesManager.Instance.AddProgress("2000_points", value);
		ObjectivesManager.Instance.AddProgress("3000_points_any_plays", value);
	}

	// Hearts
	public void AddHearts(int value) {
		ObjectivesManager.Instance.AddProgress("3_hearts", value);
	}

	// Special
	public void AddSpecialFruits(int value) {
		ObjectivesManager.Instance.AddProgress("3_specials", value);
	}

	// Targets
	public void AddTargets(int value, string type) {
		ObjectivesManager.Instance.AddProgress("5_targets", value);
		ObjectivesManager.Instance.AddProgress("10_targets", value);
		ObjectivesManager.Instance.AddProgress("5_targets_sequentialy", value);
		ObjectivesManager.Instance.AddProgress("10_targets_sequentialy", value);
		IncrementTargetsHit(type, value);
		IncrementTargetsHitSpecial();
	}
	
	// Catapult Boys
	public void AddCatapultBoys(int value) {
		ObjectivesManager.Instance.AddProgress("1_catapult_boy", value);
		ObjectivesManager.Instance.AddProgress("5_catapult_boys", value);
		ObjectivesManager.Instance.AddProgress("10_catapult_boys", value);
		IncrementTargetsHit("catapult_boy", value);
		IncrementTargetsHitSpecial();
	}
		
	// Cat
	public void AddCats(int value) {
		ObjectivesManager.Instance.AddProgress("hit_a_cat", value);
		ObjectivesManager.Instance.AddProgress("3_cats", value);
		IncrementTargetsHit("cat", value);
		IncrementTargetsHitSpecial();
		
		// gato no ar 
		if (catOnAir) {
			 ObjectivesManager.Instance.AddProgress("cat_on_air", value);
		}
	}
	
	// Catapult Boy
	public void CatapultBoyEscaped() {
		// Only ever set to true here; AddDeaths counts toward its objective only while this is
		// still false.
		catapultBoyEscaped = true;
	}
	
	// other Target
	public void TargetEscaped() {
		// Zeroes only the sequential target objectives, which AddTargets advances.
		ObjectivesManager.Instance.SetProgress("5_targets_sequentialy", 0);
		ObjectivesManager.Instance.SetProgress("10_targets_sequentialy", 0);
	}
	
	// Deaths
	public void AddDeaths() {
		if (!catapultBoyEscaped) {
			ObjectivesManager.Instance.AddProgress("die_3_times_for_the_first_catapult_boy", 1);
		}
	}
	
	private void IncrementTargetsHit(string type, int value) {
		if (!targetsHit.ContainsKey(type)) {
			targetsHit.Add(type, 0);
		}
		
		targetsHit[type] += value;
		AddProgreesToKindsOfTarget(type, value);
	}
	
	private void AddProgreesToKindsOfTarget(string type, int value) {
		// A count of exactly 1 marks the first hit of a type, e.g. the first cat advances both
		// objectives and the second does not; a first call with value 2 skips past 1.
		if (targetsHit[type] == 1) {
			ObjectivesManager.Instance.AddProgress("all_kinds_of_target", value);
			ObjectivesManager.Instance.AddProgress("3_different_targets", value);
		}
	}
	
	private void IncrementTargetsHitSpecial() {
		if (special) {
			// Adds 1 per call, regardless of how many targets the caller added.
			ObjectivesManager.Instance.AddProgress("10_targets_special", 1);
		}
	}
}
