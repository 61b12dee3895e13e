/*
 * When Animate is called, plays a squash and stretch on this object. For animLength seconds x
 * grows and y shrinks by the scale curve's value, then both go back to baseScale.
 */
using UnityEngine;

public class Balloons : MonoBehaviour 
{
    public AnimationCurve scale;
    [SerializeField]
    float animLength;
    public float baseScale;

    float timer;
    bool animating = false;

    void Start()
    {
        // Floors the length so that timer / animLength stays finite.
        if (animLength < 0.01f) animLength = 0.01f;
    }

    void Update()
    {
        if (!animating) return;

        timer += Time.deltaTime;
        float Ygain = 1f, Xgain = 1f;
        if (timer >= animLength)
        {
            animating = false;
        }
        else
        {
            float t = timer / animLength;
            Xgain = 1f + this.scale.Evaluate(t);
            Ygain = 1f - this.scale.Evaluate(t);
        }

        transform.localScale = new Vector3(baseScale * Xgain, baseScale * Ygain, baseScale);
    }

    public void Animate()
    {
        if (animating) return;
        timer = 0;
        animating = true;
    }

}
