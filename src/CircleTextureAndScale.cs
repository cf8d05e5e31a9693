/*
 * Chooses the circle texture and scale by display type alone. Retina screens get XXXXL with scale
 * 512, and others get XL with 256, whatever diameter is passed.
 */
using UnityEngine;

public class CircleTextureAndScale : SingletonMB<CircleTextureAndScale> {

    public Texture XXXXS;
    public Texture XXXS;
    public Texture XXS;
    public Texture XS;
    public Texture S;
    public Texture M;
    public Texture L;
    public Texture XL;
    public Texture XXL;
    public Texture XXXL;
    public Texture XXXXL;

    public TextureAndScale GetTextureAndScale(float diameter) {
        if (!ScreenHelper.Instance.isRetina) {
            return new TextureAndScale(XL, 254, 256f);
        }
        else {                
            return new TextureAndScale(XXXXL, 508, 512f);
        }
    }
}


/// <summary>
/// Pairs a circle texture with the scale value returned alongside it by GetTextureAndScale.
/// </summary>
public class TextureAndScale {

    public float circleRadiusScaler;
    public Texture circleTexture;
    public float circleScale;

    public TextureAndScale(Texture _texture, float _diameter, float _scale) {
        circleTexture = _texture;
        circleScale = _scale;
    }



}
