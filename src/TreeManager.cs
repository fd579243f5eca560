/*
 * Pools the tree prefabs and stacks active trees upward along y. Start makes one hidden copy of
 * each prefab. ReArrangeTrees then hides everything and stacks five trees above a fixed start.
 * ReplaceTree puts a random pooled tree on top and returns the old one to the pool. Light changes
 * reach every tree ever made, hidden or shown.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using System.Collections.Generic;

public class TreeManager : MonoBehaviour
{
	private GameObject currentTree;
	private int lastTreeNum;
	public Vector3 speedCount;
	public List<GameObject> treePrefabsRef;
	public static TreeManager instance;
	public List<GameObject> TreesPool;
	public Tree firstTreeRef;
	public Transform firstTreePointsTransform;
	private List<Tree> AllTreesPool;
	private Vector3 lastTreePosition = Vector3.zero;
	private Vector3 normalTreeDistance = new Vector3 (0, 15, 0);

	//Launch the game
	void Start ()
	{
		//set the sleeping time to infinty(so app doesn't sleep)
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		//create the static reference for current manager.
		instance = this;

		//create the pools
		TreesPool = new List<GameObject> ();
		AllTreesPool = new List<Tree> ();

		GenerateInitialTrees (treePrefabsRef.Count);
		ReArrangeTrees ();

	}

	// Update is called once per frame
	void Update ()
	{
	}

	public void ReplaceTree (GameObject treeToReplace)
	{
		// The replaced tree joins the pool only after its successor is drawn, so it cannot be
		// picked to replace itself.
		treeToReplace.SetActive (false);
		ActivateTreeFromPool ();
		TreesPool.Add (treeToReplace);
	}

	public Vector3 GetLastTreePosition ()
	{
		return lastTreePosition;
	}

	public void DecreaseTreeLight ()
	{
		foreach (Tree tree in AllTreesPool) {
			tree.DecreaseLightValue ();
		}
	}

	public void IncreaseTreeLight ()
	{
		foreach (Tree tree in AllTreesPool) {
			tree.IncreaseLightValue ();
		}
	}

	public void ResetLight ()
	{
		foreach (Tree tree in AllTreesPool) {
			tree.ResetLightValue ();
		}
	}

	private void GenerateInitialTrees (int numOfTreesToGenerate)
	{
		for (int i = 0; i < numOfTreesToGenerate; i++) {
			currentTree = GenerateTreeAtIndex (i);
			currentTree.SetActive (false);
			currentTree.transform.parent = transform;
			TreesPool.Add (currentTree);
			AllTreesPool.Add (currentTree.GetComponent<Tree> ());
		}
	}


	private GameObject GenerateTreeAtIndex (int index)
	{
		currentTree = Instantiate (treePrefabsRef [index]);
		return currentTree;
	}

	public void ReArrangeTrees ()
	{
		DeactivateAllChildren ();
		ResetLight ();

		lastTreeNum = 0;
		lastTreePosition = new Vector3 (0, 5, -1);
		firstTreeRef.ActivateChildrenOfFirstTree (firstTreePointsTransform);

		GetObjectsFromPool (5);

	}

	private void DeactivateAllChildren ()
	{
		foreach (Transform child in transform) {
			// Children tagged SpeedLine are hidden but never pooled. Contains stops a tree that is
			// already pooled from being added twice.
			if (!child.tag.Equals ("SpeedLine")) {
				if (!TreesPool.Contains (child.gameObject)) {
					TreesPool.Add (child.gameObject);
				}
			}
			child.gameObject.SetActive (false);
		}
	}


	private void GetObjectsFromPool (int numOfTreeToActivate)
	{
		for (int i = 0; i < numOfTreeToActivate; i++) {
			ActivateTreeFromPool ();
		}
	}

	private void ActivateTreeFromPool ()
	{

		currentTree = GetTreeFromPool ();
		currentTree.SetActive (true);
		// The tree is centered half its height above the current top, and then the top moves up
		// another half height. With halfHeight 1 starting from y 5, the tree sits at y 6 and the
		// next one starts from y 7. The tree keeps its own x.
		lastTreePosition.x = currentTree.transform.position.x;
		lastTreePosition.y += currentTree.GetComponent<Tree> ().halfHeight;

		currentTree.transform.position = lastTreePosition;
		lastTreePosition.y += currentTree.GetComponent<Tree> ().halfHeight;

		currentTree.GetComponent<Tree> ().ActivatePoint ();

		TreesPool.Remove (currentTree);
		lastTreeNum++;

	}

	private GameObject GetTreeFromPool ()
	{

		if (TreesPool.Count > 0) {
			return TreesPool [Random.Range (0, TreesPool.Count)];
		} else {
			// With an empty pool, a new tree is made from a random prefab and copies the first
			// tree's alpha, so it matches trees that were already dimmed or brightened.
			currentTree = GenerateTreeAtIndex (Random.Range (0, treePrefabsRef.Count));
		  	currentTree.SetActive (false);
		  	currentTree.transform.parent = transform;
		  	TreesPool.Add (currentTree);
		  	AllTreesPool.Add (currentTree.GetComponent<Tree> ());

		  	currentTree.GetComponent<Tree> ().colorToSet = AllTreesPool [0].colorToSet;
		  	currentTree.GetComponent<Tree> ().SetCurrentAlpha ();
			return currentTree;
		}

	}


}
