/*
 * Plays a two-step start countdown on its label each time the object is enabled, then turns the
 * object off after about two seconds.
 */
using UnityEngine;
using System.Collections;

public class ReadyAndGo : MonoBehaviour {

    private float startTime;

    void Start()
    {

    }

    void OnEnable()
    {
        StartCoroutine(Race());
    }

    void Update()
    {

    }

    IEnumerator Race()
    {
        this.gameObject.GetComponent<UILabel>().text = "Ready";
        TweenScale.Begin(this.gameObject, 0.75f, Vector3.one);
        TweenAlpha.Begin(this.gameObject, 0.75f, 1);
        yield return new WaitForSeconds(1f);
        this.gameObject.GetComponent<UILabel>().text = "Go";
        // Zero-duration tweens snap scale and alpha to zero, so that Go starts its 0.75-second
        // grow and fade-in from nothing.
        TweenScale.Begin(this.gameObject, 0, Vector3.zero);
        TweenAlpha.Begin(this.gameObject, 0, 0);
        TweenScale.Begin(this.gameObject, 0.75f, Vector3.one);
        TweenAlpha.Begin(this.gameObject, 0.75f, 1);
        yield return new WaitForSeconds(1f);

        this.gameObject.SetActive(false);
    }
}
