/*
 * On mobile only, turns each touch into player input: touching an arrow moves that way, and any
 * other touch attacks when it begins and holds the attack afterwards.
 */
using UnityEngine;

public class MobileControls : MonoBehaviour {

	public Transform leftArrow;
	public Transform rightArrow;
	public PlayerControls player;	

	void Start () {
		if (!Utils.Mobile()) {
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
		foreach (Touch touch in Input.touches) {
			print("button down");
			RaycastHit hit;

			Ray ray = Camera.main.ScreenPointToRay(touch.position);
			
			// Uses a 3D raycast of 10 units, so the arrows need 3D colliders.
			if(Physics.Raycast(ray,out hit, 10f)){
				print("hit");
				if(hit.transform == leftArrow.transform){
					print("left");
					player.Move(Direction.Left);
				} else if(hit.transform == rightArrow.transform){
					print("right");
					player.Move(Direction.Right);
				}
			} else if (touch.phase == TouchPhase.Began) {
				player.Attack();
			} else {
				player.AttackHold();
			}
		}
	}
}
