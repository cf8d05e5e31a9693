/*
 * Offers static toggles that shift "LevelConstruction" along x by moveX (10000 units) and back on
 * alternate calls. MoveBg does the same for "BgPlane" and an optional "FrontPlane". Being static,
 * the flags outlive any instance and persist across scene loads.
 */
using UnityEngine;

public class VideoHelper : MonoBehaviour {

    public static float moveX = 10000.0f;
    public static bool levelMoved;
    public static bool bgMoved;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public static void MoveLevelConstruction()
    {
        Debug.Log("levelMovedl: " + levelMoved);
        GameObject levelConstruction = GameObject.Find("LevelConstruction");
        // The first call shifts by +moveX and the next by −moveX, returning the object to where it
        // started. levelMoved records which way the next call goes.
        if(!levelMoved)
        {
            levelConstruction.transform.position = new Vector3(levelConstruction.transform.position.x + moveX, levelConstruction.transform.position.y, levelConstruction.transform.position.z);
        }
        else
        {
            levelConstruction.transform.position = new Vector3(levelConstruction.transform.position.x - moveX, levelConstruction.transform.position.y, levelConstruction.transform.position.z);
        }
        levelMoved = !levelMoved;
    }

    public static void MoveBg()
    {
        
        // The camera background is set to white on every call, in both directions.
        GameObject.FindGameObjectWithTag("MainCamera").camera.backgroundColor = Color.white;
        GameObject well = GameObject.Find("FrontPlane");
        GameObject bgPlane = GameObject.Find("BgPlane");
		
        if (!bgMoved)
        {
            bgPlane.transform.position = new Vector3(bgPlane.transform.position.x + moveX, bgPlane.transform.position.y, bgPlane.transform.position.z);
            // FrontPlane may be absent and is skipped then. BgPlane and LevelConstruction are not
            // checked, so they must exist.
            if(well != null)
                well.transform.position = new Vector3(well.transform.position.x + moveX, well.transform.position.y, well.transform.position.z);
        }
        else
        {
            bgPlane.transform.position = new Vector3(bgPlane.transform.position.x - moveX, bgPlane.transform.position.y, bgPlane.transform.position.z);
            if (well != null)
                well.transform.position = new Vector3(well.transform.position.x - moveX, well.transform.position.y, well.transform.position.z);
        }
        bgMoved = !bgMoved;
    }
}
