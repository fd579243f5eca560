/*
 * Controls one tree segment: the alpha of its sprites, which its point sprites share, and which of
 * its points is shown. TreeManager asks for a new point each time the tree is placed and changes
 * the light on every tree. A Resetter trigger hands the tree back to TreeManager for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class Tree : MonoBehaviour
{
	public List<SpriteRenderer> treeImages;
	public List<Transform> pointsList;
	GameObject pointToActivate;

	public float halfHeight = 1f;
	public Color colorToSet = Color.white;


	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}

	void OnTriggerEnter2D (Collider2D colliderInfo)
	{
		if (colliderInfo.CompareTag ("Resetter")) {
			TreeManager.instance.ReplaceTree (gameObject);
		}
	}

	public void ActivatePoint ()
	{
		DeactivateAllPoints ();
		// Picks one point at random. It is shown only if it sits above world y 0, so some placed
		// trees show no point.
		pointToActivate = pointsList [Random.Range (0, pointsList.Count)].gameObject;
		if (pointToActivate.transform.position.y > 0) {
			pointToActivate.SetActive (true);
		}

	}

	public void DecreaseLightValue ()
	{
		// A decrease subtracts 0.2 but an increase adds only 0.1, so from the reset value 0.5 one
		// decrease to 0.3 needs two increases to return. Point sprites keep their old color while
		// alpha is below 0.5.
		colorToSet.a -= 0.2f;
		foreach (SpriteRenderer imageRef in treeImages) {
			imageRef.color = colorToSet;
			DecreaseLightOfAllPoint (true);
		}
	}

	public void IncreaseLightValue ()
	{
		colorToSet.a += 0.1f;
		foreach (SpriteRenderer imageRef in treeImages) {
			imageRef.color = colorToSet;
			IncreaseLightOfAllPoint ();
		}
	}

	public void ResetLightValue ()
	{
		colorToSet.a = 0.5f;
		foreach (SpriteRenderer imageRef in treeImages) {
			imageRef.color = colorToSet;
			ResetLightOfAllPoint ();
		}
	}


	/// <summary>
	/// Applies the current alpha to the points without the 0.5 check, so a newly made tree matches
	/// trees that were already dimmed.
	/// </summary>
	public void SetCurrentAlpha ()
	{
		foreach (SpriteRenderer imageRef in treeImages) {
			imageRef.color = colorToSet;
			DecreaseLightOfAllPoint (false);
		}
	}


	public void ActivateChildrenOfFirstTree (Transform parentTransform)
	{
		foreach (Transform child in parentTransform) {
			child.gameObject.SetActive (true);
		}
	}

	//Deactivate the points
	private void DeactivateAllPoints ()
	{
		// Children of each point are re-enabled before the point is hidden, so the point is whole
		// when it is shown again.
		foreach (Transform tempTransform in pointsList) {

			//Activate all of its children
			ActivateChildren (tempTransform);
			tempTransform.gameObject.SetActive (false);
		}
	}

	//Activate children of gameobject
	private void ActivateChildren (Transform parentTransform)
	{
		foreach (Transform child in parentTransform) {
			child.gameObject.SetActive (true);
		}
	}


	private void DecreaseLightOfAllPoint (bool isToCheck)
	{

		if (isToCheck && colorToSet.a < 0.5f) {
			return;
		}

		foreach (Transform tempTransform in pointsList) {
			foreach (Transform child in tempTransform) {
				child.gameObject.GetComponent<SpriteRenderer> ().color = colorToSet;
			}
		}
	}

	private void IncreaseLightOfAllPoint ()
	{
		if (colorToSet.a < 0.5f) {

			return;
		}

		foreach (Transform tempTransform in pointsList) {
			foreach (Transform child in tempTransform) {
				child.gameObject.GetComponent<SpriteRenderer> ().color = colorToSet;
			}
		}
	}


	private void ResetLightOfAllPoint ()
	{
		foreach (Transform tempTransform in pointsList) {
			foreach (Transform child in tempTransform) {
				child.gameObject.GetComponent<SpriteRenderer> ().color = colorToSet;
			}
		}
	}




}
