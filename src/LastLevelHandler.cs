/*
 * Runs the end-of-game sequence when the last level is cleared. It darkens the drop and places
 * LastHole where the drop will be after 620 points. It then pans the main camera horizontally to
 * that spot through three chained tweens.
 */
using UnityEngine;

public class LastLevelHandler : MonoBehaviour
{
    private Transform camTransform;//13.09.13 new весь старт того, как будет происходить финальное зацикливание

    /// <summary>
    /// Length of the final move in frames, converted to seconds at 60 per second: 620 / 60 ≈ 10.33
    /// s.
    /// </summary>
    private float lastMoveFramesLen = 620f;
    void Start()
    {

    }

    public void HandleLastLevelCleared(DropMain currentDrop)
    {
        currentDrop.GoToBlack();
        Vector3 finalPointPosition = currentDrop.GetPositionAfterPoints((int)lastMoveFramesLen);
        GameObject lastHole = GameObject.Find("LastHole");
        lastHole.GetComponent<LastHoleMain>().MoveTo(finalPointPosition);
        //start camera move
        camTransform = Camera.main.transform;
        // Keeps the camera's height, so only x and z change.
        Vector3 secondStagePos = new Vector3(finalPointPosition.x, camTransform.position.y, finalPointPosition.z);
        Vector3 deltaPos = secondStagePos - camTransform.position;


        // Start eases in to 5% of the offset in about 1.03 s. Middle moves linearly to 90% in 9.3
        // s. End eases out to the target in about 1.03 s, for roughly 11.4 s in total. All three
        // targets are absolute, taken from the camera's position at this call.
        GoTween startTween = new GoTween(camTransform, lastMoveFramesLen * 1.0f / 60.0f * 0.1f,
                                      new GoTweenConfig().position((camTransform.position + deltaPos * 0.05f)).setEaseType(GoEaseType.QuadIn).onComplete(StartCamTweenEnd));

        GoTween middleTween = new GoTween(camTransform, lastMoveFramesLen * 1.0f / 60.0f * 0.9f,
                                      new GoTweenConfig().position(camTransform.position + deltaPos * 0.9f).setEaseType(GoEaseType.Linear));

        GoTween endTween = new GoTween(camTransform, lastMoveFramesLen * 1.0f / 60.0f * 0.1f,
                                      new GoTweenConfig().position(secondStagePos).setEaseType(GoEaseType.SineOut));


        GoTweenChain tweenChain = new GoTweenChain();
        tweenChain.append(startTween);
        tweenChain.append(middleTween);
        tweenChain.append(endTween);
        tweenChain.play();
    }

    		private void StartCamTweenEnd(AbstractGoTween _tween)
    		{
                Debug.Log("StartCamTweenEnd");
    		}
}
