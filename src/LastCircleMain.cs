/*
 * Pulses this object forever. Once LastLevelMain sets isWaitingForTouch, a click or tap on it
 * shrinks it away and then loads the level held in LevelDATA.nextLevel.
 */
using UnityEngine;

public class LastCircleMain : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        // -1 iterations with PingPong loops endlessly. The true flag makes the 0.033 scale step
        // relative to the current scale.
        Go.to(this.transform, 2, new GoTweenConfig().setIterations(-1, GoLoopType.PingPong).scale(0.033f, true));
    }

    public bool isWaitingForTouch;
    RaycastHit hit;
    bool gobacktap ;
    // Update is called once per frame
    void Update()
    {
        if (!isWaitingForTouch) return;
        // gobacktap latches on the first hit, so later taps during the exit animation are ignored.
        if (!gobacktap)
            if (Input.GetMouseButtonDown(0))
            {

                Ray touchRay = Camera.main.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(touchRay, out hit, 10000f))
                {
                    if (hit.transform.gameObject == this.gameObject)
                    {
                        gobacktap = true;
                        // The endless pulse is killed first so it cannot keep changing the scale
                        // while the shrink runs.
                        Go.killAllTweensWithTarget(this.transform);
                        Go.to(this.transform, 0.25f, new GoTweenConfig().scale(0).setEaseType(GoEaseType.BackIn));
                      
                        // The 0.3 s delay lets the 0.25 s shrink finish before the scene changes.
                        Invoke("LoadZeroLevel", 0.3f);
                        Debug.Log(this.gameObject.GetComponent<tk2dSprite>().name);


                    }
                }
            }
    }

    void LoadZeroLevel()
    {
        Application.LoadLevel(LevelDATA.nextLevel);
    }
}
