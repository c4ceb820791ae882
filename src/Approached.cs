/*
 * A component that only carries a public reference to a Cat.
 */
using UnityEngine;

public class Approached : MonoBehaviour {

	public Cat cat;
}
