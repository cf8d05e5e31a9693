/*
 * Keeps the closing screen hidden until Show is called. Show fades in the background, a thank-you
 * sprite that then slides into place, and the white circle. It finally arms the circle's touch
 * handling in LastCircleMain.
 */
using UnityEngine;

public class LastLevelMain : MonoBehaviour
{
    public Transform bgPlane;
    public Transform whiteCircle;
    public Transform thankyou;

    private GoTweenConfig fadeInConfig;

    // Use this for initialization
    void Start()
    {
        // Everything starts hidden and fully transparent so Show can fade up from zero alpha.
        bgPlane.renderer.enabled = false;
        whiteCircle.renderer.enabled = false;
        thankyou.renderer.enabled = false;
        // The circle's collider stays off so raycasts cannot reach it before Show.
        whiteCircle.collider.enabled = false;

        Color bgColor = bgPlane.renderer.material.color;
        bgPlane.renderer.material.color = new Color(bgColor.r, bgColor.g, bgColor.b, 0f);
        whiteCircle.GetComponent<tk2dSprite>().color = Color.clear;
        thankyou.GetComponent<tk2dSprite>().color = Color.clear;

        fadeInConfig = new GoTweenConfig().colorProp("Color", new Color(bgColor.r, bgColor.g, bgColor.b, 1f), false).setEaseType(GoEaseType.QuadOut);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Show()
    {
        bgPlane.renderer.enabled = true;
        whiteCircle.renderer.enabled = true;
        thankyou.renderer.enabled = true;
        whiteCircle.collider.enabled = true;

        Color bgColor = bgPlane.renderer.material.color;
        bgColor = new Color(bgColor.r, bgColor.g, bgColor.b, 1f);
        // Background alpha rises to 1 over 2.25 s through the material colour.
        Go.to(bgPlane.renderer.material, 2.25f, new GoTweenConfig().materialColor(bgColor, GoMaterialColorType.Color, false));

        GoTween thankyouFadeIn = new GoTween(thankyou.GetComponent<tk2dSprite>(), 1f, new GoTweenConfig().colorProp("color", Color.white, false));
        // The move target is read here, before the next line shifts the sprite to the camera's z.
        // The tween later slides it back to its placed position.
        GoTween thankyouMove = new GoTween(thankyou, 1.5f, new GoTweenConfig().position(thankyou.transform.position, false));
        thankyou.transform.position = new Vector3(thankyou.transform.position.x, thankyou.transform.position.y, Camera.main.transform.position.z);

        GoTweenChain thankyouChain = new GoTweenChain();
        // Timeline from Show: fade-in from 7 to 8 s, a 3 s pause, then the slide from 11 to 12.5
        // s.
        thankyouChain.appendDelay(7f).append(thankyouFadeIn).appendDelay(3f).append(thankyouMove);
        thankyouChain.play();

        // The circle fades in from 11.5 to 12.75 s, and touch is armed at 12.5 s. Its collider is
        // already enabled, but taps are ignored until isWaitingForTouch is set.
        Go.to(whiteCircle.GetComponent<tk2dSprite>(), 1.25f, new GoTweenConfig().colorProp("color", Color.white, false).setDelay(11.5f));
        Invoke("SetTouchActive", 12.5f);
    }

    void SetTouchActive()
    {
        whiteCircle.GetComponent<LastCircleMain>().isWaitingForTouch = true;
    }
}
