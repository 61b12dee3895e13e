/*
 * A floating number effect: over animLength seconds it scales by the scale curve and fades by the
 * alpha curve, both sampled at normalized time 0 to 1, while rising one unit per second, then
 * destroys its GameObject.
 */
using System;
using UnityEngine;

public class Number : MonoBehaviour
{
    public AnimationCurve scale;
    public AnimationCurve alpha;
    [SerializeField]
    private float animLength;
    private float timer;
    private SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        // The floor keeps the division below away from zero.
        if (animLength < 0.01f)
        {
            animLength = 0.01f;
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
        if (timer >= animLength)
        {
            Destroy(gameObject);
            return;
        }
        float t = timer / animLength;
        float s = scale.Evaluate(t);
        transform.localScale = new Vector3(s, s, s);
        transform.position += Time.deltaTime * Vector3.up;
        Color c = sr.color;
        c.a = alpha.Evaluate(t);
        sr.color = c;
    }
}
