using System.Collections.Generic;
using UnityEngine;

public class OtherObjectManager : MonoBehaviour {

    public List<OtherObject> otherObjectList;
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    
    /// <summary>
    /// Puts every listed object back at its starting local position.
    /// </summary>
    public void ResetAllObjects() {
        foreach(OtherObject otherObject in otherObjectList) {
            otherObject.MoveAtOriginalPosition();
        }
    }
}
